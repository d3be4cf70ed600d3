/*
 * Entity Framework Core context for the recruitment tables, falling back to SQLite when created
 * without external options. A few entities get DbSet properties, and the rest are registered by
 * type so repositories can still reach them through Set<T>(). Types reached only through
 * navigation properties, such as Country or InterviewSchedule, join the model by convention.
 */
using DAL.Recruitment.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.ApplicationContext
{
    public class RecruitmentContext : DbContext
    {
        /// <summary>
        /// Leaves configuration to OnConfiguring, which then reads
        /// ConnectionManager.BranchConnectionString, so that value must be set before the first
        /// query.
        /// </summary>
        public RecruitmentContext()
        {
        }

        public RecruitmentContext(DbContextOptions<RecruitmentContext> options) : base(options)
        {
        }

        public DbSet<JobApplyingStages> JobApplyingStages { get; set; }
        public DbSet<RecruitJob> RecruitJobs { get; set; }
        public DbSet<JobOffer> JobOffers { get; set; }
        public DbSet<JobOfferDetail> JobOfferDetails { get; set; }
        public DbSet<RecruitJobOfferParameter> RecruitJobOfferParameters { get; set; }
        public DbSet<ApplyForJob> ApplyForJobs { get; set; }
        public DbSet<RecruitEmployee> RecruitEmployees { get; set; }
        public DbSet<SecurityUser> SecurityUser { get; set; }
        public DbSet<SystemMenu> SystemMenu { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Options passed in through the second constructor win; the SQLite fallback applies
            // only when no provider was configured.
            if (!optionsBuilder.IsConfigured)
                optionsBuilder.UseSqlite(ConnectionManager.BranchConnectionString);
            // Applied in both paths, so the pending-model-changes warning is ignored for this
            // context however it was built.
            optionsBuilder.ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning));
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Entities used through Set<T>() without a DbSet property, such as ForeignerJobStages
            // or JobApplyingStageFiles, must be listed here or be reachable by a navigation, or
            // Set<T>() throws at run time.
            foreach (var type in new[] { typeof(CompanySize), typeof(CompanyDomain), typeof(PersonalInterviewStages), typeof(ReasonsRejectHiring),
                typeof(RecruitRequiredFiles), typeof(JobCategory), typeof(VisaStatus), typeof(WorkSite), typeof(JobRole), typeof(JobType),
                typeof(EvaluationParameter), typeof(EvaluationParameterChoice), typeof(EvaluationInterviewStage), typeof(ParameterType),
                typeof(HirinigDetails), typeof(JobOfferParameter), typeof(RecruitJobDocumentType), typeof(DocumentsTypes),
                typeof(JobOfferParameterGroup), typeof(RecEndorsement), typeof(Position), typeof(RecruitJobOnlineColumn),
                typeof(RecruitEmployeeExperiance), typeof(QuestionTemplate), typeof(RecruitJobStages), typeof(RecruitJobQuestion),
                typeof(EmailTemplateLevel), typeof(RecruitJobAnswer), typeof(ForeignerUser), typeof(Notification), typeof(TermAndCondition),
                typeof(ForeignerJobStages), typeof(EmailTemplate), typeof(JobApplyingStageDetail), typeof(JobApplyingStageFiles) })
                modelBuilder.Entity(type);
        }
    }
}
