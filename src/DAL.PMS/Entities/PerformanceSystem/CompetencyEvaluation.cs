/*
 * Records of competency evaluations and their approval. The chain runs from
 * AppraisalEmployeeperiod (a setting and period) to AppraisalEmployeeSubEvaluation (one employee
 * and sub-evaluation), then to CompetencyTypeEvaluation, then to CompetencyEvaluation (one
 * competency type setting), and finally to element results and course notes. CompetencyApproval
 * tracks sign-off for one employee, setting detail and period, with one signature row per signer.
 * Each collection here without a ForeignKey attribute is paired by EF Core with the single
 * reference navigation on the child, whose attribute names the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SharedKernel.Global.Entities;

namespace DAL.PMS.Entities.PerformanceSystem
{
    public class AppraisalEmployeeperiod
    {
        [Key]
        public int AppraisalEmployeeperiodCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        /// <summary>
        /// Foreign key for the AppraisalSettingPeriod navigation below.
        /// </summary>
        public int AppraisalperiodCode { get; set; }
        public CreateModify Audit { get; set; }
        [ForeignKey(nameof(AppraisalperiodCode))]
        public virtual AppraisalSettingPeriod AppraisalSettingPeriod { get; set; }
        public virtual ICollection<AppraisalEmployeeSubEvaluation> AppraisalEmployeeSubEvaluations { get; set; }
    }

    public class AppraisalEmployeeSubEvaluation
    {
        [Key]
        public int AppraisalEmployeeSubEvaluationCode { get; set; }
        public int AppraisalEmployeeperiodCode { get; set; }
        public int SubEvaluationCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Held as text, unlike the other codes in this chain, which are ints.
        /// </summary>
        public string DepartmentCode { get; set; }
        [ForeignKey(nameof(AppraisalEmployeeperiodCode))]
        public virtual AppraisalEmployeeperiod AppraisalEmployeeperiod { get; set; }
        public virtual ICollection<CompetencyTypeEvaluation> CompetencyTypeEvaluations { get; set; }
    }

    public class CompetencyTypeEvaluation
    {
        [Key]
        public int CompetencyTypeEvaluationCode { get; set; }
        public int AppraisalEmployeeSubEvaluationCode { get; set; }
        public CreateModify Audit { get; set; }
        [ForeignKey(nameof(AppraisalEmployeeSubEvaluationCode))]
        public virtual AppraisalEmployeeSubEvaluation AppraisalEmployeeSubEvaluation { get; set; }
        public virtual ICollection<CompetencyEvaluation> CompetencyEvaluations { get; set; }
    }

    public class CompetencyEvaluation
    {
        [Key]
        public int CompetencyEvaluationCode { get; set; }
        public int CompetencyTypeEvaluationCode { get; set; }
        /// <summary>
        /// Points back to the CompetencyTypeSetting this evaluation was made against, as a plain
        /// int with no navigation.
        /// </summary>
        public int CompetencyTypeSettingCode { get; set; }
        [ForeignKey(nameof(CompetencyTypeEvaluationCode))]
        public virtual CompetencyTypeEvaluation CompetencyTypeEvaluation { get; set; }
        public virtual ICollection<CompetencyElementEvaluation> CompetencyElementEvaluations { get; set; }
        /// <summary>
        /// Foreign key is CompetencyEvaluationCourse.CompetencyEvaluationCode; course rows have no
        /// navigation back to the evaluation.
        /// </summary>
        [ForeignKey(nameof(CompetencyEvaluationCourse.CompetencyEvaluationCode))]
        public virtual ICollection<CompetencyEvaluationCourse> CompetencyEvaluationCourses { get; set; }
    }

    public class CompetencyElementEvaluation
    {
        [Key]
        public int CompetencyElementEvaluationCode { get; set; }
        public int CompetencyEvaluationCode { get; set; }
        public int CompetencyElementCode { get; set; }
        /// <summary>
        /// Nullable, so an element row can be stored without a score; Submit, EvaluationBy and
        /// EvaluationDate record whether it was submitted, who saved it and when.
        /// </summary>
        public int? Result { get; set; }
        public string Comment { get; set; }
        public bool Submit { get; set; }
        public int EvaluationBy { get; set; }
        public DateTime EvaluationDate { get; set; }
        [ForeignKey(nameof(CompetencyEvaluationCode))]
        public virtual CompetencyEvaluation CompetencyEvaluation { get; set; }
    }

    public class CompetencyEvaluationCourse
    {
        [Key]
        public int CompetencyEvaluationCourseCode { get; set; }
        public int CompetencyEvaluationCode { get; set; }
        public string Course { get; set; }
        public string Comment { get; set; }
        public int EvaluationBy { get; set; }
        public DateTime EvaluationDate { get; set; }
    }

    public class CompetencyApproval
    {
        [Key]
        public int CompetencyApprovalCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public int AppraisalSettingPeriodCode { get; set; }
        public int EmployeeCode { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// A stored counter of evaluators who have submitted, not derived from the element rows in
        /// this file.
        /// </summary>
        public int CountEvaluatorSubmited { get; set; }
        public byte Status { get; set; }
        public CreateModify Audit { get; set; }
        [ForeignKey(nameof(CompetencyApprovalSignature.CompetencyApprovalCode))]
        public virtual ICollection<CompetencyApprovalSignature> CompetencyApprovalSignatures { get; set; }
    }

    public class CompetencyApprovalSignature
    {
        [Key]
        public int CompetencyApprovalSignatureCode { get; set; }
        public int CompetencyApprovalCode { get; set; }
        public int UserCode { get; set; }
        public int UserTypeCode { get; set; }
        /// <summary>
        /// Each signature row records one signer's user, user type and step number, plus byte codes
        /// for Turn and Approved.
        /// </summary>
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
    }
}
