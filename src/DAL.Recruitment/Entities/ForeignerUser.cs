/*
 * Entity classes for candidates and their progress through a job's interview stages. A
 * ForeignerUser applies to a RecruitJob through one ApplyForJob row, and each stage attempt is a
 * JobApplyingStages row for the same job and user pair. ForeignerJobStages holds that candidate's
 * ordered stage plan, which SaveInterviewResult walks to move the application forward.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Recruitment.Entities
{
    public class ForeignerUser
    {
        [Key]
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        [ForeignKey(nameof(RecruitEmployee.ForeignerUserCode))]
        public List<RecruitEmployee> RecruitEmployees { get; set; } = new();
    }

    [Table("RecruitEmployee")]
    public class RecruitEmployee
    {
        [Key]
        public int RecruitEmployeeCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string Mobile { get; set; }
    }

    public class RecruitEmployeeExperiance
    {
        [Key]
        public int RecruitEmployeeExperianceCode { get; set; }
        public int? CompanyDomainCode { get; set; }
    }

    /// <summary>
    /// SaveInterviewResult fetches this row with Single on job and user, so there must be exactly
    /// one per pair.
    /// </summary>
    [Table("Rec_ApplyForJob")]
    public class ApplyForJob
    {
        [Key]
        public int ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public bool HaveOffers { get; set; }
        public bool IsSubmitted { get; set; }
        [ForeignKey(nameof(ForeignerUserCode))]
        public ForeignerUser ForeignerUserNavigation { get; set; }
        /// <summary>
        /// The stage the application is at; SaveInterviewResult sets it to the next planned stage
        /// after an accepted result.
        /// </summary>
        public int? PersonalInterviewStageCode { get; set; }
        /// <summary>
        /// As set by SaveInterviewResult: null while stages remain, true after the last stage is
        /// accepted, false after any non-accepted result.
        /// </summary>
        public bool? PassedStages { get; set; }
    }

    public class JobApplyingStages
    {
        [Key]
        public int JobApplyingStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public int? InterviewScheduleCode { get; set; }
        public bool SendToManger { get; set; }
        [ForeignKey(nameof(RecruitJobCode))]
        public RecruitJob RecruitJobNavigation { get; set; }
        [ForeignKey(nameof(ForeignerUserCode))]
        public ForeignerUser ForeignerUserNavigation { get; set; }
        [ForeignKey(nameof(PersonalInterviewStageCode))]
        public PersonalInterviewStages PersonalInterviewStagesNavigation { get; set; }
        [ForeignKey(nameof(InterviewScheduleCode))]
        public InterviewSchedule InterviewScheduleNavigation { get; set; }
    }

    public class ForeignerJobStages
    {
        [Key]
        public int ForeignerJobStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        /// <summary>
        /// Orders the plan ascending; numbers need not be consecutive, since the next stage is the
        /// first one with a larger StepNumber.
        /// </summary>
        public int StepNumber { get; set; }
        public string UserCodeResponsibleInterview { get; set; }
        [ForeignKey(nameof(PersonalInterviewStageCode))]
        public PersonalInterviewStages PersonalInterviewStagesNavigation { get; set; }
    }
}
