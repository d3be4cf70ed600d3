/*
 * Verifies the migrated recruitment schema: which migrations the database reports as applied, that
 * every column the EF model maps exists in its table, and that a seeded graph round-trips. The
 * second test only inspects the upgrade SQL text InsertQuery builds, without running it.
 */
using DAL.Recruitment.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Migrations.Recruitment;
using Xunit;

namespace Tests.Recruitment
{
    public class MigrationTests : RecruitmentDb
    {
        [Fact]
        public void MigrateAppliesAllMigrationsAndEveryMappedTableReadsAndWrites()
        {
            using var context = Context();
            // The applied list must equal these six migration ids exactly and in this order.
            Assert.Equal(new[] { "20230530100324_AddRecruitJobAndRelatedTables", "20231010133610_AddNotUpdatedSqlAndFixOldAddPropNotInMigration",
                "20250709101208_updateRecruitEmployeeExperianceRecruitJobCode", "20250930100042_AddRatingAnswerToQuestionTemplateSurvey",
                "20251012090000_AddRecruitJobDetailsAndOnlinePublishing", "20251101000000_AddInterviewResultFields" }, context.Database.GetAppliedMigrations());
            foreach (var type in context.Model.GetEntityTypes())
            {
                // For an entity mapped to table T with columns A and B this yields SELECT "A", "B"
                // FROM "T". Running it fails if the schema lacks the table or any mapped column.
                var sql = "SELECT \"" + string.Join("\", \"", type.GetProperties().Select(p => p.GetColumnName(StoreObjectIdentifier.Table(type.GetTableName())))) + "\" FROM \"" + type.GetTableName() + "\"";
                context.Database.ExecuteSqlRaw(sql);
            }
            Seed();
            // One offer with one detail on top of Seed, so each of the nine sets below holds
            // exactly one row when read through a fresh context.
            context.JobOffers.Add(new JobOffer { ForeignerUserCode = 1, JobOfferDetails = { new() } });
            context.SaveChanges();
            using var fresh = Context();
            Assert.All(new IQueryable<object>[] { fresh.JobApplyingStages, fresh.RecruitJobs, fresh.JobOffers, fresh.JobOfferDetails, fresh.RecruitJobOfferParameters,
                fresh.ApplyForJobs, fresh.RecruitEmployees, fresh.SecurityUser, fresh.SystemMenu }, set => Assert.Single(set));
        }

        [Fact]
        public void InsertQueryBuildsTheUpgradeSqlForForeignerUserAndApplyForJob()
        {
            Assert.Contains("ALTER TABLE dbo.ForeignerUser ADD IsFromWFRequest bit Not NULL", InsertQuery.GetQueryForeignerUserAddIsFromWFRequest());
            var sql = InsertQuery.InsertQueryAddColumApplyForJob();
            Assert.All(new[] { "AiApprovalStatus TINYINT NULL", "MatchjobPercentage FLOAT NULL", "SmurmyCV NVARCHAR(MAX) NULL" }, column => Assert.Contains("ADD " + column, sql));
            // Splitting on the prefix gives one more piece than there are matches, so this demands
            // exactly three ALTER TABLE statements for Rec_ApplyForJob.
            Assert.Equal(3, sql.Split("ALTER TABLE dbo.Rec_ApplyForJob").Length - 1);
        }
    }
}
