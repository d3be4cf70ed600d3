/*
 * Saves recruitment data through one shared RecruitmentContext and can record an audit trail of
 * what changed. Each repository property builds a fresh repository over that same context, so
 * changes staged through any of them are saved together by one Commit call. Commit reads the
 * added, modified and deleted entries before SaveChanges, because Entity Framework marks them
 * unchanged once it saves. It writes those entries to a separate logging database only when
 * something was saved. A caller must set LogData with auditing enabled for the trail to be
 * written, and audit failures are swallowed so they never block the save.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Repositories;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Extensions.Configuration;
using System.Security.Principal;
using LoggingDB;
using LoggingDB.Model;

namespace DAL.Recruitment
{
    /// <summary>
    /// Records who made a change, from which address and on which menu screen. GetLogEntries fills
    /// in the description fields from the user and menu tables.
    /// </summary>
    public class LogData
    {
        public string IPAddress;
        public int UserCode;
        public int MenuCode;
        public string UserNameWin;
        public string UserDescription;
        public string UserDescriptionAr;
        public string MenuDescription;
        public string MenuDescriptionAr;
        public string Remarks;
        public string RemarksAr;
        public bool IsAuditingDataEnabled;

        /// <summary>
        /// When auditing is off, this returns an object that holds only the false flag, because
        /// Commit checks the flag before it reads anything else. For example, (ip, 5, 12, name,
        /// false) gives UserCode 0 and MenuCode 0.
        /// </summary>
        public static LogData CreateLogData(string iPAddress, int userCode, int menuCode, string userNameWin, bool IsAuditingDataEnabled)
        {
            if (IsAuditingDataEnabled) return new LogData { IPAddress = iPAddress, UserCode = userCode, MenuCode = menuCode, UserNameWin = userNameWin, IsAuditingDataEnabled = true };
            else return new LogData { IsAuditingDataEnabled = false };
        }
    }

    public class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Every repository created below shares this context. Disposal releases it and clears the
        /// field, so a second Dispose does nothing.
        /// </summary>
        private RecruitmentContext _context;
        /// <summary>
        /// Reads ConnectionManager.BranchLogConnectionString again on every use rather than storing
        /// it when the object is built.
        /// </summary>
        private string LoggingConnectionString => ConnectionManager.BranchLogConnectionString;
        /// <summary>
        /// Stays null unless a caller assigns it. Either null or a false flag turns auditing off in
        /// Commit.
        /// </summary>
        public LogData LogData { get; set; }

        public UnitOfWork(RecruitmentContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The context is released only on the Dispose() path, where disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            if (_context == null) return;
            _context.Dispose();
            _context = null;
        }

        /// <summary>
        /// Returns the count that SaveChanges reports. The audit entries are built first, while the
        /// change tracker still shows them as pending. If SaveChanges throws, the exception leaves
        /// Commit before any audit is written.
        /// </summary>
        public int Commit()
        {
            bool auditEnabled = false;
            List<LoggingDB.AuditDataModel> logEntries = new();

            // A failure while preparing the audit is ignored so the save still runs. In that case
            // logEntries stays the empty list created above.
            try
            {
                auditEnabled = LogData != null && LogData.IsAuditingDataEnabled;
                if (auditEnabled)
                {
                    logEntries = GetLogEntries();
                }
            }
            catch (Exception)
            {
                ;
            }

            int results = _context.SaveChanges();

            // With a result of 0 there is nothing to audit, so the logging database is never
            // contacted. With a result of 2, for instance, the entries prepared earlier are
            // written.
            if (auditEnabled && results > 0)
            {
                LogSaveChangesData(logEntries);
            }

            return results;
        }

        /// <summary>
        /// Resolves the user and menu names for the current LogData, then hands them with the
        /// pending entries to AuditingDataRepository, which builds the audit rows. Unchanged and
        /// detached entries are left out. Any failure returns an empty list instead of throwing.
        /// </summary>
        private List<LoggingDB.AuditDataModel> GetLogEntries()
        {
            try
            {
                List<EntityEntry> entries = _context.ChangeTracker.Entries()
                                    .Where(p => p.State == Microsoft.EntityFrameworkCore.EntityState.Added || p.State == Microsoft.EntityFrameworkCore.EntityState.Deleted || p.State == Microsoft.EntityFrameworkCore.EntityState.Modified)
                                    .ToList();

                // Returning early on an empty change set avoids the user and menu lookups.
                if (entries.Count == 0) return new List<AuditDataModel>();

                // SingleOrDefault gives null when no row matches and throws when more than one
                // matches. A null value fails on the next lines, control lands in the catch, and
                // the commit goes on without an audit.
                SharedKernel.Global.Entities.SecurityUser user = _context.SecurityUser.SingleOrDefault(p => p.SecurityUserCode == LogData.UserCode);
                SharedKernel.Global.Entities.SystemMenu systemMenu = _context.SystemMenu.SingleOrDefault(p => p.SystemMenuCode == LogData.MenuCode);

                // These assignments change the shared LogData object itself, so the descriptions
                // stay on it for later commits.
                LogData.UserDescription = user.Name;
                LogData.UserDescriptionAr = user.Arabic_Name;
                LogData.MenuDescription = systemMenu.Name;
                LogData.MenuDescriptionAr = systemMenu.Arabic_Name;

                LoggingDB.Model.LogDataModel logDataModel = new LoggingDB.Model.LogDataModel();
                AuditingDataRepository auditingData = new AuditingDataRepository(LoggingConnectionString);
                // The new model is passed by ref and then handed, filled from LogData, to the
                // audit builder together with the entries.
                auditingData.CopyObject(LogData, ref logDataModel);
                return auditingData.GetLogEntries(entries, logDataModel);
            }
            catch (Exception ex)
            {
                //don't stop saving just because can't get changed entries
                return new List<AuditDataModel>();
            }
        }

        /// <summary>
        /// Runs only after a successful save. Its exceptions are swallowed, so the count that
        /// Commit returns stands even when the audit write fails.
        /// </summary>
        private void LogSaveChangesData(List<LoggingDB.AuditDataModel> logEntries)
        {
            try
            {
                AuditingDataRepository auditingData = new AuditingDataRepository(LoggingConnectionString);
                auditingData.Log(logEntries);
            }
            catch (Exception ex)
            {
                //don't stop saving just because can't write Audit data
            }
        }

        #region Repositories

        /// <summary>
        /// Each getter builds a new repository on every read. Keeping one result keeps that
        /// instance, while reading the property again gives a new one. All of them wrap _context,
        /// whose pending changes Commit saves.
        /// </summary>
        public ICommonRepo CommonRepo => new CommonRepo(_context);
        public IConfigParametersRepo ConfigParameterRepository => new ConfigParametersRepo(_context);
        /// <summary>
        /// The audit and plain generic repositories are built the same way. The property's declared
        /// type alone decides which one each entity gets.
        /// </summary>
        public IGenericAuditRepository<CompanySize> CompanySizeRepository => new GenericAuditRepository<CompanySize>(_context);
        public IGenericAuditRepository<CompanyDomain> CompanyDomainRepository => new GenericAuditRepository<CompanyDomain>(_context);
        public IGenericAuditRepository<PersonalInterviewStages> PersonalInterviewStagesRepository => new GenericAuditRepository<PersonalInterviewStages>(_context);
        public IGenericAuditRepository<ReasonsRejectHiring> ReasonsRejectHiringRepository => new GenericAuditRepository<ReasonsRejectHiring>(_context);
        public IGenericAuditRepository<RecruitRequiredFiles> RecruitRequiredFilesRepository => new GenericAuditRepository<RecruitRequiredFiles>(_context);
        public IGenericAuditRepository<JobCategory> JobCategoryRepository => new GenericAuditRepository<JobCategory>(_context);
        public IGenericAuditRepository<VisaStatus> VisaStatusRepository => new GenericAuditRepository<VisaStatus>(_context);
        public IGenericAuditRepository<WorkSite> WorkSiteRepository => new GenericAuditRepository<WorkSite>(_context);
        public IGenericAuditRepository<JobRole> JobRoleRepository => new GenericAuditRepository<JobRole>(_context);
        public IGenericAuditRepository<JobType> JobTypeRepository => new GenericAuditRepository<JobType>(_context);
        public IGenericRepository<EvaluationParameter> EvaluationParameterRepository => new GenericRepository<EvaluationParameter>(_context);
        public IGenericRepository<EvaluationParameterChoice> EvaluationParameterChoiceRepository => new GenericRepository<EvaluationParameterChoice>(_context);
        public IGenericRepository<EvaluationInterviewStage> EvaluationInterviewStageRepository => new GenericRepository<EvaluationInterviewStage>(_context);
        public IGenericRepository<ParameterType> ParameterTypeRepository => new GenericRepository<ParameterType>(_context);
        public IGenericRepository<HirinigDetails> HirinigDetailsRepository => new GenericRepository<HirinigDetails>(_context);

        public IGenericRepository<JobOfferParameter> JobOfferParameterRepository => new GenericRepository<JobOfferParameter>(_context);

        public IGenericRepository<RecruitJobDocumentType> RecruitJobDocumentTypeRepository => new GenericRepository<RecruitJobDocumentType>(_context);

        public IGenericRepository<DocumentsTypes> DocumentsTypesRepository => new GenericRepository<DocumentsTypes>(_context);

        public IGenericRepository<RecruitJobOfferParameter> RecruitJobOfferParameterRepository => new GenericRepository<RecruitJobOfferParameter>(_context);

        public IGenericAuditRepository<JobOfferParameterGroup> JobOfferParameterGroupRepository => new GenericAuditRepository<JobOfferParameterGroup>(_context);
        public IGenericRepository<RecEndorsement> EndorsementRepository => new GenericRepository<RecEndorsement>(_context);

        public IGenericRepository<Position> PositionRepository => new GenericRepository<Position>(_context);

        public IGenericRepository<RecruitJobOnlineColumn> RecruitJobOnlineColumnRepository => new GenericRepository<RecruitJobOnlineColumn>(_context);
        public IGenericRepository<RecruitEmployeeExperiance> RecruitEmployeeExperianceRepo { get => new GenericRepository<RecruitEmployeeExperiance>(_context); }
        /// <summary>
        /// The specialised repositories take the same context as the generic ones, so their queries
        /// and changes share one change tracker.
        /// </summary>
        public IQuestionTemplateRepository<QuestionTemplate> QuestionTemplateRepository => new QuestionTemplateRepository(_context);
        public IRecruitJobRepository<RecruitJob> RecruitJobRepository => new RecruitJobRepository(_context);
        public IRecruitJobStagesRepository<RecruitJobStages> RecruitJobStagesRepository => new RecruitJobStagesRepository(_context);
        public IPersonalInterviewStageRepository<PersonalInterviewStages> PersonalInterviewStageRepository => new PersonalInterviewStageRepository(_context);
        public IApplyForJobsRepository<ApplyForJob> ApplyForJobsRepository => new ApplyForJobsRepository(_context);
        public IRecruitEmployeeRepository<RecruitEmployee> RecruitEmployeeRepository => new RecruitEmployeeRepository(_context);
        public IJobApplyingStagesRepository<JobApplyingStages> JobApplyingStagesRepository => new JobApplyingStagesRepository(_context);
        public IRecruitJobQuestionRepository<RecruitJobQuestion> RecruitJobQuestionRepository => new RecruitJobQuestionRepository(_context);
        /// <summary>
        /// Some of these interfaces take no entity type argument, but they are still built over the
        /// same _context.
        /// </summary>
        public IForeignerJobStagesRepository ForeignerJobStagesRepository => new ForeignerJobStagesRepository(_context);
        public IEmailTemplateLevelRepository<EmailTemplateLevel> EmailTemplateLevelRepository => new EmailTemplateLevelRepository(_context);
        public IRecruitJobAnswerRepository<RecruitJobAnswer> RecruitJobAnswerRepository => new RecruitJobAnswerRepository(_context);
        public IForeignerUsersRepository<ForeignerUser> ForeignerUsersRepository => new ForeignerUsersRepository(_context);
        public INotificationRepository<Notification> notificationRepository => new NotificationRepository(_context);
        public ISecurityUserRepository<SharedKernel.Global.Entities.SecurityUser> SecurityUserRepository => new SecurityUserRepository(_context);

        /// <summary>
        /// Like everything above, these repositories share the context, so reading through them
        /// sees changes that are tracked but not yet committed.
        /// </summary>
        public ICandidateApplyingStagesRepository CandidateApplyingStagesRepository => new CandidateApplyingStagesRepository(_context);
        public IRecruitEmployeeDataRepository RecruitEmployeeDataRepository => new RecruitEmployeeDataRepository(_context);
        public ICVBankRepository<RecruitEmployee> CVBankRepository => new CVBankRepository(_context);
        public ITermAndConditionRepository<TermAndCondition> TermAndConditionRepository => new TermAndConditionRepository(_context);
        public IInterviewScheduleRepository InterviewScheduleRepository => new InterviewScheduleRepository(_context);
        public IJobOfferRepository<JobOffer> JobOfferRepository => new JobOfferRepository(_context);
        public IHireCandidatesRepository HireCandidatesRepository => new HireCandidatesRepository(_context);
        public IRecDashboardRepository RecDashboardRepository => new RecDashboardRepository(_context);

        #endregion
    }
}
