/*
 * Fixed English messages for competency evaluation checks: a missing required comment, a blocked
 * save, and a missing approver.
 */
namespace Models.PMS.Resource
{
    public static class PerformanceSystemCommonRes
    {
        public static string CompetencyEvaluationCommentMandatoryRequired => "A comment is required for the degree given to an element.";
        public static string MsgCantSubmitHaveCompetencyApproval => "The competency evaluation can't be saved: its approval is pending or approved.";
        /// <summary>
        /// Contains a {0} placeholder, so a caller has to format it with a value first.
        /// </summary>
        public static string MsgEmployeeInTrackNotFound => "No user was found for the {0} in the approval track.";
    }
}
