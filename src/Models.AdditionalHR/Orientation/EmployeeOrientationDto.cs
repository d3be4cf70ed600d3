/*
 * Transfer shapes for orientations. An employee is linked to an orientation, which has a closed
 * state, a close date, a note and a display window. An orientation has template-based questions,
 * and employees give graded answers to them. The question shape carries optional multiple-choice
 * and ranking answer lists from the shared kernel.
 */
using SharedKernel.AdditionalHR.Dtos;

namespace Models.AdditionalHR.Orientation
{
    /// <summary>
    /// ClosedDate is nullable, so an orientation that is still open has no close date. Orientation
    /// holds the full parent record as a nested object.
    /// </summary>
    public class EmployeeOrientationDto
    {
        public int EmployeOrientationCode { get; set; }
        public int OrientationCode { get; set; }
        public int EmployeCode { get; set; }
        public bool Closed { get; set; }
        public DateTime? ClosedDate { get; set; }
        public string EmployeNote { get; set; }
        public DateTime DisplayOrientationFromDate { get; set; }
        public DateTime DisplayOrientationToDate { get; set; }
        public OrientationDto Orientation { get; set; }
    }

    public class OrientationsQuestionDto
    {
        public int OrientationsQuestionCode { get; set; }
        public int OrientationCode { get; set; }
        /// <summary>
        /// Nullable: a question may belong to the orientation as a whole rather than to one of its
        /// files.
        /// </summary>
        public int? OrientationFileCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public string QuestionName { get; set; }
        public decimal AnswerGrade { get; set; }
        public string QuestionAnswer { get; set; }
        /// <summary>
        /// Both answer lists are left unset by default, so they are null until a caller fills them.
        /// </summary>
        public List<MultiChoiceAnswerDto> LstMultiChoiceAnswerModel { get; set; }
        public List<RankingAnswerDto> LstRankingAnswerModel { get; set; }
    }

    public class OrientationQuestionAnswerDto
    {
        public int OrientationQuestionAnswerCode { get; set; }
        public int OrientationCode { get; set; }
        public int EmployeCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public string QuestionAnswer { get; set; }
        /// <summary>
        /// Nullable, so an answer can be true, false, or not marked either way.
        /// </summary>
        public bool? IsTrue { get; set; }
        public decimal AnswerGrade { get; set; }
    }
}
