/*
 * Base fixture for the recruitment tests. Each instance gets its own temporary folder, points the
 * static ConnectionManager at a branch and a log SQLite file inside it, and migrates the branch
 * database. Because xUnit builds one instance per test, every test starts on an empty schema, then
 * calls Seed for a small linked data set. Dispose deletes the folder.
 */
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Recruitment
{
    public class RecruitmentDb : IDisposable
    {
        public string Folder { get; } = Directory.CreateTempSubdirectory("recruitment").FullName;

        public RecruitmentDb()
        {
            ConnectionManager.BranchConnectionString = $"Data Source={Path.Combine(Folder, "branch.db")}";
            ConnectionManager.BranchLogConnectionString = $"Data Source={Path.Combine(Folder, "log.db")}";
            using var context = new RecruitmentContext();
            context.Database.Migrate();
        }

        public RecruitmentContext Context() => new();

        public UnitOfWork UnitOfWork() => new(new RecruitmentContext());

        public JobApplyingStages Seed()
        {
            using var context = Context();
            // One interview-stage instance is shared by the applying stage and the job stage, so
            // EF inserts a single row that both reference.
            var interviewStage = new PersonalInterviewStages();
            var stage = new JobApplyingStages
            {
                RecruitJobNavigation = new RecruitJob { GeneralTypeCode = 3, WorkSiteNavigation = new WorkSite { CountryNavigation = new Country() }, PositionNavigation = new Position(),
                    RecruitJobStages = { new() { PersonalInterviewStagesNavigation = interviewStage } } },
                ForeignerUserNavigation = new ForeignerUser { RecruitEmployees = { new() } },
                PersonalInterviewStagesNavigation = interviewStage,
                InterviewScheduleNavigation = new InterviewSchedule()
            };
            // The ApplyForJob and offer parameter use code 1, relying on the fresh database giving
            // the first RecruitJob and ForeignerUser key 1.
            context.AddRange(stage, new ApplyForJob { RecruitJobCode = 1, ForeignerUserCode = 1 }, new SecurityUser { Name = "Sara", Arabic_Name = "سارة" },
                new SystemMenu { Name = "Job offers", Arabic_Name = "العروض" }, new RecruitJobOfferParameter { RecruitJobCode = 1, JobOfferParameterNavigation = new() });
            context.SaveChanges();
            return stage;
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep the files open. Clearing them first lets the
            // recursive delete remove the folder.
            SqliteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }
    }
}
