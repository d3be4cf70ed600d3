/*
 * Holds the SQL that reads one configuration value by its key, along with the key strings naming
 * recruitment settings.
 */
namespace DAL.Recruitment
{
    public static class ConfigParametersKeys
    {
        public static string QueryGetConfigParameterValueByKey => "SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey=@ConfigKey";
        /// <summary>
        /// Some key values carry a Rec_ prefix and others don't, so reuse these members instead of
        /// retyping the strings.
        /// </summary>
        public static string Rec_ManagerScheduleinterviews => "Rec_ManagerScheduleInterviews";
        public static string Rec_DisplayGeneralQuestion => "Rec_DisplayGeneralQuestion";
        public static string RecHireCandidateRequest => "RecHireCandidateRequest";

        public static string AddingJobOfferRequest =>
            "AddingJobOfferRequest";

        public static string SendEmailInterviewStageAfterFinalStage =>
            "Rec_SendEmailInterviewStageAfterFinalStage";

        public static string AIRecruitmentTalentMatchingwithOpenAIChatGPT =>
            "Rec_AIRecruitmentTalentMatchingwithOpenAIChatGPT";
    }
}
