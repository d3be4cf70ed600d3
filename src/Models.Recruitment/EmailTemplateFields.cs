/*
 * Placeholder values for recruitment email templates. Every value is a string, including stage
 * number and count.
 */
namespace Models.Recruitment
{
    public class RecruitmentEvaluationFields
    {
        public string CandidateName { get; set; }
        public string CandidateNameAr { get; set; }
        public string StageName { get; set; }
        public string StageNameAr { get; set; }
        public string StageNumber { get; set; }
        public string StageCount { get; set; }
    }

    /// <summary>
    /// Inherits the candidate and stage fields and adds the recruitment job name in both languages.
    /// </summary>
    public class InterviewStageFields : RecruitmentEvaluationFields
    {
        public string RecruitmentJobNameEn { get; set; }
        public string RecruitmentJobNameAr { get; set; }
    }
}
