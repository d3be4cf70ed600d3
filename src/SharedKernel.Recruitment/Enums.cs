/*
 * Recruitment codes for email templates, interview results, stage tracking and hiring, each member
 * pinned to an explicit number.
 */
namespace SharedKernel.Recruitment
{
    public enum EmailTemplateCodes
    {
        InterviewSendResultSuccess = 1,
        InterviewSendResultFail = 2,
        NotificationToRecruitmentUserCandidateReadyInterview = 3,
    }

    public enum InterviewStageResultStatus
    {
        Accepted = 1,
    }

    public enum JobInterviewStageTracking
    {
        WIP = 1,
    }

    public enum HireCandidate
    {
        No = 0,
    }
}
