/*
 * Entities linking employees to orientations: an assignment with a display window and closing
 * state, the questions attached to an orientation, and each employee's graded answers.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.AdditionalHR.Entities.Orientations
{
    /// <summary>
    /// One employee's assignment to one orientation, shown between the two display dates and marked
    /// closed with an optional close date.
    /// </summary>
    public class EmployeeOrientation
    {
        [Key]
        public int EmployeOrientationCode { get; set; }
        public int OrientationCode { get; set; }
        public int EmployeCode { get; set; }
        public bool Closed { get; set; }
        public DateTime? ClosedDate { get; set; }
        public string EmployeNote { get; set; }
        public DateTime DisplayOrientationFromDate { get; set; }
        public DateTime DisplayOrientationToDate { get; set; }
        /// <summary>
        /// Loads the assigned `Orientation` through `OrientationCode`.
        /// </summary>
        [ForeignKey(nameof(OrientationCode))]
        public virtual Orientation OrientationCodeNavigation { get; set; }
    }

    public class OrientationsQuestion
    {
        [Key]
        public int OrientationsQuestionCode { get; set; }
        public int OrientationCode { get; set; }
        /// <summary>
        /// Nullable, so a question may be left without a link to a specific orientation file.
        /// </summary>
        public int? OrientationFileCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public decimal AnswerGrade { get; set; }
        [ForeignKey(nameof(QuestionTemplateCode))]
        public virtual QuestionTemplate QuestionTemplateCodeNavigation { get; set; }
    }

    /// <summary>
    /// One employee's answer to one question template within an orientation, with the grade
    /// awarded. `IsTrue` is nullable, so it may be left unset.
    /// </summary>
    public class OrientationQuestionAnswer
    {
        [Key]
        public int OrientationQuestionAnswerCode { get; set; }
        public int OrientationCode { get; set; }
        public int EmployeCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string QuestionAnswer { get; set; }
        public bool? IsTrue { get; set; }
        public decimal AnswerGrade { get; set; }
    }
}
