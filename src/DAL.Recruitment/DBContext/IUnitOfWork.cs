/*
 * Declares a disposable unit of work that hands out one repository per recruitment data area,
 * alongside a LogData property and a Commit method. Callers reach every repository through this
 * one object. The repositories shown each take a RecruitmentContext in their constructor and only
 * stage changes on it without saving.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment
{
    public interface IUnitOfWork : IDisposable
    {
        LogData LogData { get; set; }
        /// <summary>
        /// The shown repositories never save on their own, so callers call this after their
        /// repository calls; it returns an int.
        /// </summary>
        int Commit();
        ICommonRepo CommonRepo { get; }
        IConfigParametersRepo ConfigParameterRepository { get; }
        /// <summary>
        /// IGenericAuditRepository declares no members of its own, so moving a property between it
        /// and IGenericRepository changes no callable method.
        /// </summary>
        IGenericAuditRepository<CompanySize> CompanySizeRepository { get; }
        IGenericAuditRepository<CompanyDomain> CompanyDomainRepository { get; }
        /// <summary>
        /// PersonalInterviewStages is reachable twice: here with the generic CRUD set, and below
        /// through IPersonalInterviewStageRepository with stage-specific lookups instead.
        /// </summary>
        IGenericAuditRepository<PersonalInterviewStages> PersonalInterviewStagesRepository { get; }
        IGenericAuditRepository<ReasonsRejectHiring> ReasonsRejectHiringRepository { get; }
        IGenericAuditRepository<RecruitRequiredFiles> RecruitRequiredFilesRepository { get; }
        IGenericAuditRepository<JobCategory> JobCategoryRepository { get; }
        IGenericAuditRepository<VisaStatus> VisaStatusRepository { get; }
        IGenericAuditRepository<WorkSite> WorkSiteRepository { get; }
        IGenericAuditRepository<JobRole> JobRoleRepository { get; }
        IGenericAuditRepository<JobType> JobTypeRepository { get; }
        IGenericRepository<EvaluationParameter> EvaluationParameterRepository { get; }
        IGenericRepository<EvaluationParameterChoice> EvaluationParameterChoiceRepository { get; }
        IGenericRepository<EvaluationInterviewStage> EvaluationInterviewStageRepository { get; }
        IGenericRepository<ParameterType> ParameterTypeRepository { get; }
        IGenericRepository<HirinigDetails> HirinigDetailsRepository { get; }
        IGenericRepository<JobOfferParameter> JobOfferParameterRepository { get; }
        IGenericRepository<RecruitJobDocumentType> RecruitJobDocumentTypeRepository { get; }
        IGenericRepository<DocumentsTypes> DocumentsTypesRepository { get; }
        IGenericRepository<RecruitJobOfferParameter> RecruitJobOfferParameterRepository { get; }
        IGenericAuditRepository<JobOfferParameterGroup> JobOfferParameterGroupRepository { get; }
        IGenericRepository<RecEndorsement> EndorsementRepository { get; }
        IGenericRepository<Position> PositionRepository { get; }
        IGenericRepository<RecruitJobOnlineColumn> RecruitJobOnlineColumnRepository { get; }
        IGenericRepository<RecruitEmployeeExperiance> RecruitEmployeeExperianceRepo { get; }
        IQuestionTemplateRepository<QuestionTemplate> QuestionTemplateRepository { get; }
        IRecruitJobRepository<RecruitJob> RecruitJobRepository { get; }
        IRecruitJobStagesRepository<RecruitJobStages> RecruitJobStagesRepository { get; }
        IPersonalInterviewStageRepository<PersonalInterviewStages> PersonalInterviewStageRepository { get; }
        IApplyForJobsRepository<ApplyForJob> ApplyForJobsRepository { get; }
        IRecruitEmployeeRepository<RecruitEmployee> RecruitEmployeeRepository { get; }
        IJobApplyingStagesRepository<JobApplyingStages> JobApplyingStagesRepository { get; }
        IRecruitJobQuestionRepository<RecruitJobQuestion> RecruitJobQuestionRepository { get; }
        IForeignerJobStagesRepository ForeignerJobStagesRepository { get; }
        IEmailTemplateLevelRepository<EmailTemplateLevel> EmailTemplateLevelRepository { get; }
        IRecruitJobAnswerRepository<RecruitJobAnswer> RecruitJobAnswerRepository { get; }
        IForeignerUsersRepository<ForeignerUser> ForeignerUsersRepository { get; }
        /// <summary>
        /// Starts with a lowercase letter, unlike the other properties; callers must use this exact
        /// name.
        /// </summary>
        INotificationRepository<Notification> notificationRepository { get; }
        /// <summary>
        /// Typed over the SecurityUser entity from SharedKernel, which RecruitmentContext also
        /// exposes as a DbSet.
        /// </summary>
        ISecurityUserRepository<SharedKernel.Global.Entities.SecurityUser> SecurityUserRepository { get; }
        /// <summary>
        /// Non-generic repository interfaces such as this one fix their entity and model types
        /// inside the interface itself.
        /// </summary>
        ICandidateApplyingStagesRepository CandidateApplyingStagesRepository { get; }
        IRecruitEmployeeDataRepository RecruitEmployeeDataRepository { get; }
        /// <summary>
        /// Typed over RecruitEmployee like RecruitEmployeeRepository, but its interface declares no
        /// members.
        /// </summary>
        ICVBankRepository<RecruitEmployee> CVBankRepository { get; }
        ITermAndConditionRepository<TermAndCondition> TermAndConditionRepository { get; }
        IInterviewScheduleRepository InterviewScheduleRepository { get; }
        IJobOfferRepository<JobOffer> JobOfferRepository { get; }
        IHireCandidatesRepository HireCandidatesRepository { get; }
        IRecDashboardRepository RecDashboardRepository { get; }
    }
}
