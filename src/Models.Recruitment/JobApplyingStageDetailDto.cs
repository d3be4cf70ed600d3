/*
 * Interview result shapes. The stored fields of the detail match the JobApplyingStageDetail table,
 * and display names, a Hijri date string and email data are added alongside them. File and
 * evaluation shapes mirror Rec_JobApplyingStageFiles and JobApplyingStageEvaluation. A file can
 * carry a URL or base64 content.
 */
namespace Models.Recruitment
{
    public class JobApplyingStageDetailDto
    {
        public int JobApplyingStageDetailCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        /// <summary>
        /// Nullable TimeSpan values, matching the nullable time columns of JobApplyingStageDetail.
        /// </summary>
        public TimeSpan? FromTime { get; set; }
        public TimeSpan? AttendTime { get; set; }
        /// <summary>
        /// Nullable byte codes, matching the byte columns. Null means no value has been recorded.
        /// </summary>
        public byte? AttendInterview { get; set; }
        public byte? HasAnotherInterview { get; set; }
        public byte? ResultStatus { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        /// <summary>
        /// The modification date held as Hijri calendar text, separate from the DateTime value
        /// above.
        /// </summary>
        public string ModificationDateHijri { get; set; }
        public string JobPositionName { get; set; }
        public string PersonalInterviewStageName { get; set; }
        public string CandidateName { get; set; }
        public string EmailSubject { get; set; }
        public string NotificationUrl { get; set; }
        /// <summary>
        /// Both child lists start empty rather than null.
        /// </summary>
        public List<JobApplyingStageEvaluationDto> JobApplyingStageEvaluations { get; set; } = new();
        public List<JobApplyingStageFilesDto> Rec_JobApplyingStageFiles { get; set; } = new();
    }

    public class JobApplyingStageFilesDto
    {
        public int JobApplyingStageFileCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public string FileName { get; set; }
        public string PathUrl { get; set; }
        /// <summary>
        /// The file content as a base64 string, next to its path URL.
        /// </summary>
        public string FileBase64 { get; set; }
    }

    public class JobApplyingStageEvaluationDto
    {
        public int EvaluationInterviewStageCode { get; set; }
        public int ParameterType { get; set; }
        public string ParameterName { get; set; }
        /// <summary>
        /// Non-nullable here, while the MaxValueDegree column on EvaluationParameter is nullable.
        /// </summary>
        public int MaxValueDegree { get; set; }
        public string ParameterValue { get; set; }
        public List<EvaluationParameterChoiceDto> EvaluationParameterChoice { get; set; }
    }
}
