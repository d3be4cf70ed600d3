/*
 * Checks the audit trail a unit of work writes on Commit: each entity change becomes an AuditData
 * row in the separate log database, read back here with Dapper. The second test covers auditing
 * switched off and a log database that cannot be opened.
 */
using Dapper;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using LoggingDB;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Tests.Recruitment
{
    public class AuditTrailTests : RecruitmentDb
    {
        [Fact]
        public void CommitWritesAuditRowsWithUserAndMenuNames()
        {
            Seed();
            using (var uow = UnitOfWork())
            {
                uow.LogData = LogData.CreateLogData("10.0.0.7", 1, 1, @"HR\sara", true);
                uow.JobOfferRepository.Add(new JobOffer { RecruitJobCode = 1, ForeignerUserCode = 1 });
                uow.Commit();
            }
            using var log = new SqliteConnection(ConnectionManager.BranchLogConnectionString);
            var rows = log.Query<AuditDataModel>("SELECT TableName, KeyValues, Action, OldValues, NewValues, UserDescription, MenuDescriptionAr, IPAddress, UserNameWin FROM AuditData").ToList();
            var added = Assert.Single(rows, p => p.TableName == "JobOffer");
            // The user and menu names are those of the SecurityUser and SystemMenu rows Seed
            // creates, stored with the caller's IP and Windows name.
            Assert.Equal(("Added", "1", "Sara", "العروض", "10.0.0.7", @"HR\sara"), (added.Action, added.KeyValues, added.UserDescription, added.MenuDescriptionAr, added.IPAddress, added.UserNameWin));
            Assert.Contains("\"JobOfferCode\":1", added.NewValues);
            // Committing the offer also flips HaveOffers on the seeded ApplyForJob for job 1 and
            // user 1, which yields a second, Modified row.
            var modified = Assert.Single(rows, p => p.TableName == "Rec_ApplyForJob");
            Assert.Equal(("Modified", "1"), (modified.Action, modified.KeyValues));
            Assert.Contains("\"HaveOffers\":false", modified.OldValues);
            Assert.Contains("\"HaveOffers\":true", modified.NewValues);
        }

        [Fact]
        public void AuditOffWritesNothingAndAFailingAuditDoesNotStopTheSave()
        {
            Seed();
            foreach (var enabled in new[] { false, true })
            {
                using var uow = UnitOfWork();
                uow.LogData = LogData.CreateLogData("10.0.0.7", 1, 1, @"HR\sara", enabled);
                uow.CompanySizeRepository.Add(new CompanySize());
                Assert.Equal(1, uow.Commit());
                // After the audit-off pass, the log path is moved into a folder that does not
                // exist, so the audited pass must still save even though SQLite cannot open its
                // log file.
                ConnectionManager.BranchLogConnectionString = $"Data Source={Path.Combine(Folder, "missing", "log.db")}";
            }
            // The audit-off commit never created the log file, yet both CompanySize rows reached
            // the branch database.
            Assert.False(File.Exists(Path.Combine(Folder, "log.db")));
            Assert.Equal(2, Context().Set<CompanySize>().Count());
        }
    }
}
