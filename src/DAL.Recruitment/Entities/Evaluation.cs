/*
 * Entity classes for interview stages and how candidates are scored at them. An
 * EvaluationParameter owns its answer choices and is linked to a PersonalInterviewStages row
 * through EvaluationInterviewStage. A JobApplyingStageDetail records one result for a candidate's
 * stage attempt and holds its JobApplyingStageEvaluation rows, while JobApplyingStageFiles hang
 * off the same stage attempt code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Recruitment.Entities
{
    public class PersonalInterviewStages
    {
        [Key]
        public int PersonalInterviewStageCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool NeedInvatition { get; set; }
    }

    public class InterviewSchedule
    {
        [Key]
        public int InterviewScheduleCode { get; set; }
    }

    public class EvaluationParameter
    {
        [Key]
        public int EvaluationParameterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? MaxValueDegree { get; set; }
        public int ParameterTypeCode { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// A ForeignKey attribute on a collection names the property on the child, so each choice
        /// points back through its own EvaluationParameterCode.
        /// </summary>
        [ForeignKey(nameof(EvaluationParameterChoice.EvaluationParameterCode))]
        public List<EvaluationParameterChoice> EvaluationParameterChoices { get; set; } = new();
    }

    public class EvaluationParameterChoice
    {
        [Key]
        public int EvaluationParameterChoiceCode { get; set; }
        public int EvaluationParameterCode { get; set; }
        public string Description { get; set; }
        public bool IsTrue { get; set; }
    }

    public class EvaluationInterviewStage
    {
        [Key]
        public int EvaluationInterviewStageCode { get; set; }
        public int EvaluationParameterCode { get; set; }
        /// <summary>
        /// Plain int with no navigation, so no relationship to PersonalInterviewStages is
        /// configured from it.
        /// </summary>
        public int PersonalInterviewStageCode { get; set; }
        [ForeignKey(nameof(EvaluationParameterCode))]
        public EvaluationParameter EvaluationParameterNavigation { get; set; }
    }

    public class ParameterType
    {
        [Key]
        public int ParameterTypeCode { get; set; }
    }

    public class HirinigDetails
    {
        [Key]
        public int HirinigDetailCode { get; set; }
    }

    public class RecEndorsement
    {
        [Key]
        public int EndorsementCode { get; set; }
    }

    /// <summary>
    /// Several rows may share one JobApplyingStageCode; GetJobApplyingStageById returns the one
    /// with the highest JobApplyingStageDetailCode.
    /// </summary>
    public class JobApplyingStageDetail
    {
        [Key]
        public int JobApplyingStageDetailCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public TimeSpan? FromTime { get; set; }
        public TimeSpan? AttendTime { get; set; }
        public byte? AttendInterview { get; set; }
        public byte? HasAnotherInterview { get; set; }
        /// <summary>
        /// SaveInterviewResult treats only InterviewStageResultStatus.Accepted as a pass; any other
        /// value, including null, marks the application as failed.
        /// </summary>
        public byte? ResultStatus { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        [ForeignKey(nameof(JobApplyingStageEvaluation.JobApplyingStageDetailCode))]
        public List<JobApplyingStageEvaluation> JobApplyingStageEvaluations { get; set; } = new();
    }

    public class JobApplyingStageEvaluation
    {
        [Key]
        public int JobApplyingStageEvaluationCode { get; set; }
        public int JobApplyingStageDetailCode { get; set; }
        /// <summary>
        /// Points to an EvaluationInterviewStage row, that is, one parameter as used at one stage.
        /// </summary>
        public int EvaluationInterviewStageCode { get; set; }
        public string ParameterValue { get; set; }
    }

    [Table("Rec_JobApplyingStageFiles")]
    public class JobApplyingStageFiles
    {
        [Key]
        public int JobApplyingStageFileCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        /// <summary>
        /// Acts as the file's identity when SaveInterviewResult reconciles files: rows are matched
        /// by this name, not by key.
        /// </summary>
        public string FileName { get; set; }
    }
}
