/*
 * Shapes for competency evaluation in the performance system. A save request carries one header
 * per employee, period and competency setting, with a list of element results. A view shape lists
 * the competency's elements with their current results. The signature fields hold bilingual names
 * and period text for output. The evaluation kind, self or manager, is a byte whose values line up
 * with the enum in this file.
 */
namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// Backed by byte, so it converts directly to and from the byte Type field of the save DTO. A
    /// value of 0 names no member.
    /// </summary>
    public enum CompetencyEvaluationTypeEnum : byte
    {
        Self = 1,
        Manager = 2
    }

    public class CompetencyEvaluationMasterSaveDto
    {
        public int AppraisalSettingDetailCode { get; set; }
        public int PeriodCode { get; set; }
        public int EmployeeCode { get; set; }
        public int CompetencyTypeSettingCode { get; set; }
        /// <summary>
        /// Holds a CompetencyEvaluationTypeEnum value as a raw byte: 1 for self, 2 for manager.
        /// </summary>
        public byte Type { get; set; }
        public bool Submit { get; set; }
        public string Course { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Left unset by default, so it is null unless the caller sends element rows.
        /// </summary>
        public List<CompetencyElementEvaluationSaveDto> CompetencyElementEvaluationSaveList { get; set; }
    }

    public class CompetencyElementEvaluationSaveDto
    {
        public int CompetencyElementCode { get; set; }
        /// <summary>
        /// Nullable, so an element can be saved with no result yet given.
        /// </summary>
        public int? Result { get; set; }
        public string Comment { get; set; }
        public bool Submit { get; set; }
    }

    public class CompetencyEvaluationDto
    {
        public int CompetencyTypeSettingCode { get; set; }
        public string CompetencyName { get; set; }
        /// <summary>
        /// Kept as a string alongside the element list.
        /// </summary>
        public string DegreeMandatoryComment { get; set; }
        public List<CompetencyElementEvaluationDto> CompetencyElementEvaluationList { get; set; }
    }

    public class CompetencyElementEvaluationDto
    {
        public int ElementCode { get; set; }
        public string ElementName { get; set; }
        public string Description { get; set; }
        public int? Result { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// All values are strings, including the year and the period bounds, so any formatting is done
    /// before they are assigned.
    /// </summary>
    public class CompetencySignatureFields
    {
        public string EvaluationName { get; set; }
        public string EvaluationNameAR { get; set; }
        public string PYear { get; set; }
        public string SubEvaluationName { get; set; }
        public string SubEvaluationNameAR { get; set; }
        public string PeriodFrom { get; set; }
        public string PeriodTo { get; set; }
        public string PeriodName { get; set; }
        public string PeriodNameAR { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAR { get; set; }
    }
}
