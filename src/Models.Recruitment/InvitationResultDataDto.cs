/*
 * Shapes for showing interview results. One holds a single stage result with its files and
 * evaluations. The other lists all results for a candidate and job.
 */
namespace Models.Recruitment
{
    public class InvitationResultDataDto
    {
        /// <summary>
        /// A single result together with its file and evaluation lists, carried here as separate
        /// lists.
        /// </summary>
        public JobApplyingStageDetailDto JobApplyingStageDetailDto { get; set; }
        public List<JobApplyingStageFilesDto> JobApplyingStageFilesList { get; set; }
        public List<JobApplyingStageEvaluationDto> JobApplyingStageEvaluationLst { get; set; }
        public string JobName { get; set; }
        public string CandidateName { get; set; }
        public string PersonalInterviewStageName { get; set; }
    }

    public class InterviewDetailslDto
    {
        /// <summary>
        /// Starts empty, while JobApplyingStageFiles has no initialiser and stays null until
        /// assigned.
        /// </summary>
        public List<JobApplyingStageDetailDto> JobApplyingStageDetails { get; set; } = new();
        public List<JobApplyingStageFilesDto> JobApplyingStageFiles { get; set; }
        public string CandidateName { get; set; }
        public string JobName { get; set; }
    }
}
