/*
 * Shapes for external candidates: the candidate, their linked recruit employees, their stage steps
 * on a job, and their application to a job.
 */
namespace Models.Recruitment
{
    public class ForeignerUserDto
    {
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// RecruitEmployees starts as an empty list, so code reading it can loop without a null check
    /// unless it is set to null.
    /// </summary>
    public class ForeignerUserDetailsDto : ForeignerUserDto
    {
        public List<RecruitEmployeeDto> RecruitEmployees { get; set; } = new();
    }

    public class RecruitEmployeeDto
    {
        public int RecruitEmployeeCode { get; set; }
        public string Mobile { get; set; }
    }

    /// <summary>
    /// Matches the ForeignerJobStages table by stage code and step number, and adds the stage names
    /// in both languages.
    /// </summary>
    public class ForeignerJobStageDto
    {
        public int ForeignerJobStageCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public int StepNumber { get; set; }
        public string StageName { get; set; }
        public string Arabic_StageName { get; set; }
    }

    /// <summary>
    /// One application by a candidate to a job, with flags for offers and submission.
    /// </summary>
    public class ApplyForJobDto
    {
        public int ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string ForeignerUserName { get; set; }
        public bool HaveOffers { get; set; }
        public bool IsSubmitted { get; set; }
    }
}
