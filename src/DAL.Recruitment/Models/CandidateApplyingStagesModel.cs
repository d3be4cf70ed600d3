/*
 * A flat row returned by GetCandidatesForInterviewResult: keys of the stage attempt and its
 * application, plus candidate, job and stage names already in the request's language.
 */
namespace DAL.Recruitment.Models
{
    public class CandidateApplyingStagesModel
    {
        public int JobApplyingStageCode { get; set; }
        public int ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public string CandidateName { get; set; }
        public string JobName { get; set; }
        public string PersonalInterviewStageName { get; set; }
    }
}
