/*
 * Settings for how competencies are evaluated under one appraisal setting detail. A
 * CompetencySetting belongs to a detail and holds one CompetencyTypeSetting per Competency, and
 * each of those has detail rows with an evaluation type code and a comment rule. A detail row has
 * at most one CompetencyManagerEvaluation, which lists the evaluating users, each optionally with
 * an explicit employee list, and hierarchy rows by user type.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.PMS.Entities.PerformanceSystem
{
    public class CompetencySetting
    {
        [Key]
        public int CompetencySettingCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        [ForeignKey(nameof(AppraisalSettingDetailCode))]
        public virtual AppraisalSettingDetail AppraisalSettingDetail { get; set; }
    }

    public class CompetencyTypeSetting
    {
        [Key]
        public int CompetencyTypeSettingCode { get; set; }
        public int CompetencySettingCode { get; set; }
        public int CompetencyCode { get; set; }
        [ForeignKey(nameof(CompetencySettingCode))]
        public virtual CompetencySetting CompetencySetting { get; set; }
        [ForeignKey(nameof(CompetencyCode))]
        public virtual Competency Competency { get; set; }
        /// <summary>
        /// Paired by EF Core with CompetencyTypeSettingDetail.CompetencyTypeSetting, whose
        /// ForeignKey attribute supplies the key.
        /// </summary>
        public virtual ICollection<CompetencyTypeSettingDetail> CompetencyTypeSettingDetails { get; set; }
    }

    public class CompetencyTypeSettingDetail
    {
        [Key]
        public int CompetencyTypeSettingDetailCode { get; set; }
        public int CompetencyTypeSettingCode { get; set; }
        public byte EvaluationTypeCode { get; set; }
        public string DegreeMandatoryComment { get; set; }
        [ForeignKey(nameof(CompetencyTypeSettingCode))]
        public virtual CompetencyTypeSetting CompetencyTypeSetting { get; set; }
        /// <summary>
        /// Single reference despite the plural name: EF Core maps this pair as one-to-one, with the
        /// foreign key on CompetencyManagerEvaluation.CompetencyTypeSettingDetailCode.
        /// </summary>
        public virtual CompetencyManagerEvaluation CompetencyManagerEvaluations { get; set; }
    }

    public class CompetencyManagerEvaluation
    {
        [Key]
        public int CompetencyManagerEvaluationCode { get; set; }
        public int CompetencyTypeSettingDetailCode { get; set; }
        public byte ManagerEvaluatorType { get; set; }
        [ForeignKey(nameof(CompetencyTypeSettingDetailCode))]
        public virtual CompetencyTypeSettingDetail CompetencyTypeSettingDetail { get; set; }
        public virtual ICollection<CompetencyManagerUser> CompetencyManagerUsers { get; set; }
    }

    /// <summary>
    /// Hierarchy rows have no collection on CompetencyManagerEvaluation; find them by querying on
    /// CompetencyManagerEvaluationCode.
    /// </summary>
    public class CompetencyManagerHierarchy
    {
        [Key]
        public int CompetencyManagerHierarchyCode { get; set; }
        public int CompetencyManagerEvaluationCode { get; set; }
        /// <summary>
        /// Besides the manager-evaluation key, the row also stores the setting detail code as a
        /// plain column with no navigation, and CompetencyManagerUser does the same.
        /// </summary>
        public int CompetencyTypeSettingDetailCode { get; set; }
        public int UserTypeCode { get; set; }
        [ForeignKey(nameof(CompetencyManagerEvaluationCode))]
        public virtual CompetencyManagerEvaluation CompetencyManagerEvaluation { get; set; }
    }

    public class CompetencyManagerUser
    {
        [Key]
        public int CompetencyManagerUserCode { get; set; }
        public int CompetencyManagerEvaluationCode { get; set; }
        public int CompetencyTypeSettingDetailCode { get; set; }
        public int UserCode { get; set; }
        /// <summary>
        /// Flag stored next to the CompetencyManagerUserEmployees list, which holds one row per
        /// employee code, keyed by CompetencyManagerUserEmployee.CompetencyManagerUserCode.
        /// </summary>
        public bool EvaluateAllEmployee { get; set; }
        [ForeignKey(nameof(CompetencyManagerEvaluationCode))]
        public virtual CompetencyManagerEvaluation CompetencyManagerEvaluation { get; set; }
        [ForeignKey(nameof(CompetencyManagerUserEmployee.CompetencyManagerUserCode))]
        public virtual ICollection<CompetencyManagerUserEmployee> CompetencyManagerUserEmployees { get; set; }
    }

    public class CompetencyManagerUserEmployee
    {
        [Key]
        public int CompetencyManagerUserEmployeeCode { get; set; }
        public int CompetencyManagerUserCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
