/*
 * Drives the recruitment job API over HTTP: it creates, lists, reads, updates and deletes jobs;
 * searches with paging; reads the facts a job reports; publishes jobs online with their columns;
 * sets document types; reads applications and candidates; checks error status codes; and checks
 * the audit rows that writes leave in the log database. The tests use the codes ApiTest seeds
 * directly, such as position 2 Nurse or foreigner user 1 Omar.
 */
using Dapper;
using DAL.Recruitment.Entities;
using LoggingDB;
using Microsoft.Data.Sqlite;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Global.Dto;
using System.Net;
using System.Net.Http.Json;
using Xunit;

namespace Tests.Api
{
    public class RecruitJobApiTests : ApiTest
    {
        [Fact]
        public async Task RecruitJobsAreCreatedListedReadUpdatedAndDeleted()
        {
            int code = await NewJob();
            Assert.Equal(code, Assert.Single(await Get<List<RecruitJobDto>>("")).RecruitJobCode);
            var job = await Get<RecruitJobDto>($"{code}");
            // CreatedBy is 5, the UserCode header the client sends, and both posted educations are
            // stored.
            Assert.Equal(("Nurse", 5, 2), (job.PositionName, job.Audit.CreatedBy, job.RecruitJobEducations.Count));
            // Add would append a second header value, so the old value is removed first in order
            // to act as user 6.
            Client.DefaultRequestHeaders.Remove("UserCode");
            Client.DefaultRequestHeaders.Add("UserCode", "6");
            (await Client.PutAsJsonAsync($"{code}", new RecruitJobDto { PositionCode = 1, RecruitJobEducations = { new() { EducationCode = 2 } } })).EnsureSuccessStatusCode();
            job = await Get<RecruitJobDto>($"{code}");
            // The update keeps CreatedBy 5, records ModifiedBy 6, switches the position to
            // Accountant and replaces the two educations with the one sent.
            Assert.Equal(("Accountant", 5, 6, 2), (job.PositionName, job.Audit.CreatedBy, job.Audit.ModifiedBy, Assert.Single(job.RecruitJobEducations).EducationCode));
            (await Client.DeleteAsync($"{code}")).EnsureSuccessStatusCode();
            // A deleted job reads as 400, the same as the missing codes checked further down.
            Assert.Equal(HttpStatusCode.BadRequest, (await Client.GetAsync($"{code}")).StatusCode);
        }

        [Fact]
        public async Task SearchFiltersByPositionAndPages()
        {
            // Jobs 1 and 3 are Nurse posts described as Ward nurse; job 2 is an Accountant post
            // described as Payroll.
            await NewJob(); await NewJob(1, "Payroll"); await NewJob();
            var search = new RecruitJobSearch { IsQuickSearch = true, SrchQuickSearch = "Nurse", PagingRequest = new() { PageNumber = 2, PageSize = 1 } };
            var page = await Post<DALTATO.ExtensionMethods.Paging.PagingResult<RecruitJobDto>>("GetRecruitJobSearch", search);
            // Two jobs match Nurse, and page 2 of size 1 holds the second of them, job 3.
            Assert.Equal((2, 3), (page.TotalCount, Assert.Single(page.Items).RecruitJobCode));
            search.IsQuickSearch = false;
            // With quick search off, all three jobs count, although page 2 of size 1 still applies
            // to Items.
            Assert.Equal(3, (await Post<DALTATO.ExtensionMethods.Paging.PagingResult<RecruitJobDto>>("GetRecruitJobSearch", search)).TotalCount);
        }

        [Fact]
        public async Task AJobTellsItsFacts()
        {
            int code = await NewJob();
            Seed(new RecruitJobStages { RecruitJobCode = code, PersonalInterviewStageCode = 2 });
            Assert.Equal("Nurse", await Client.GetStringAsync($"GetRecruitJobPositionName?recruitJobCode={code}"));
            // Only job position 1 was sent as enabled, so it alone is listed.
            Assert.Equal(new[] { 1 }, await Get<int[]>($"GetRecruitJobPositionCodeList?recruitJobCode={code}"));
            Assert.Equal("Jordan", await Client.GetStringAsync($"GetRecruitJobCountry/{code}"));
            // Names are joined with a comma and a space, in the order they were sent.
            Assert.Equal("Bachelor, Master", await Client.GetStringAsync($"GetRecruitJobEducations/{code}"));
            Assert.Equal("Jordanian, Syrian", await Client.GetStringAsync($"GetRecruitJobNationalities/{code}"));
            var details = await Get<RecruitJobDetailsDto>($"GetJobDetails/{code}");
            Assert.Equal(("ممرض", "Jordan", "Ward nurse"), (details.Arabic_PositionName, details.Country, details.JobDescription));
            // With the job code, only the linked stage 2 comes back; without it, both seeded
            // stages do.
            Assert.Equal("Technical", Assert.Single(await Get<List<PersonalInterviewStageDto>>($"GetPersonalInterviewStagesRecJob?recruitJobCode={code}")).Name);
            Assert.Equal(2, (await Get<List<PersonalInterviewStageDto>>("GetPersonalInterviewStagesRecJob")).Count);
        }

        [Fact]
        public async Task PublishedJobsAreListedOnlineWithTheirColumns()
        {
            int code = await NewJob(); await NewJob();
            // Publishing returns the job's code, and of the two jobs only the published one
            // appears online.
            Assert.Equal(code, await Get<int>($"PublishOnline?recruitJobCode={code}"));
            Assert.Equal(code, Assert.Single(await Get<List<RecruitJobDto>>("GetOnlineJobs")).RecruitJobCode);
            // The second save replaces the first column list rather than adding to it.
            await Post<object>("SaveFieldsDisplayOnline", new[] { new RecruitJobOnlineColumnDto { RecruitJobCode = code, ColumnName = "Mobile" } });
            await Post<object>("SaveFieldsDisplayOnline", new[] { new RecruitJobOnlineColumnDto { RecruitJobCode = code, ColumnName = "Email" } });
            Assert.Equal("Email", Assert.Single(await Get<List<RecruitJobOnlineColumnDto>>($"GetRecruitJobOnlineColumns?recruitJobCode={code}")).ColumnName);
        }

        [Fact]
        public async Task DocumentTypesOfAJobAreReplaced()
        {
            int code = await NewJob();
            await Post<object>("SaveJobDocumentTypes", new SaveJobDocumentType { recruitJobCode = code, selectedIds = { 1, 2 } });
            Assert.Equal(2, (await Get<List<JobDocumentsTypesDto>>($"GetRecruitJobDocumentTypes/{code}")).Count);
            // Saving again with only type 2 replaces the set and leaves CV.
            await Post<object>("SaveJobDocumentTypes", new SaveJobDocumentType { recruitJobCode = code, selectedIds = { 2 } });
            Assert.Equal("CV", Assert.Single(await Get<List<JobDocumentsTypesDto>>($"GetRecruitJobDocumentTypes/{code}")).Name);
        }

        [Fact]
        public async Task ApplicationsAreReadByJobAndCodeAndOnlySubmittedOnesCount()
        {
            int code = await NewJob(), draft = await NewJob();
            // Omar's application to the first job is submitted; Lina's application to the second
            // job, application 2, is a draft.
            Seed(new ApplyForJob { RecruitJobCode = code, ForeignerUserCode = 1, IsSubmitted = true }, new ApplyForJob { RecruitJobCode = draft, ForeignerUserCode = 2 });
            Assert.Equal("Omar", Assert.Single(await Get<List<ApplyForJobDto>>($"GetApplyForJobListByRecruitJobCode?recruitJobCode={code}")).ForeignerUserName);
            Assert.Equal(draft, (await Get<ApplyForJobDto>("GetApplyForJobById?applyJobCode=2")).RecruitJobCode);
            // Only a submitted application makes a job count as submitted.
            Assert.True(await Get<bool>($"IsRecJobSubmitedInApplyForJob?recruitJobCode={code}"));
            Assert.False(await Get<bool>($"IsRecJobSubmitedInApplyForJob?recruitJobCode={draft}"));
        }

        [Fact]
        public async Task CandidatesAreReadWithTheirStagesAndDetails()
        {
            int code = await NewJob();
            Seed(new ApplyForJob { RecruitJobCode = code, ForeignerUserCode = 2 }, new ForeignerJobStages { RecruitJobCode = code, ForeignerUserCode = 2, PersonalInterviewStageCode = 1, StepNumber = 1 });
            Assert.Equal(2, (await Get<List<ForeignerUserDto>>("GetForeignerUser")).Count);
            Assert.Equal("omar@example.com", (await Get<ForeignerUserDto>("GetForeignerUserByCode/1")).Email);
            // Only Lina is tied to this job, by application and stage, so only she is listed.
            Assert.Equal("Lina", Assert.Single(await Get<List<ForeignerUserDto>>($"GetForeignerUserByRecruitJobCode?recruitJobCode={code}")).Name);
            Assert.Equal("HR", Assert.Single(await Get<List<ForeignerJobStageDto>>($"GetForeignerJobStage?recruitJobCode={code}&foreignerUserCode=2")).StageName);
            // Omar's details include his seeded recruit employee row with mobile 0790.
            Assert.Equal("0790", Assert.Single((await Get<ForeignerUserDetailsDto>("GetForeignerUserAndCandidateDetailsByCode/1")).RecruitEmployees).Mobile);
        }

        [Fact]
        public async Task MissingCodesAnswerTheResourceMessage()
        {
            // All four requests start while the array is built and are awaited in turn; with no
            // jobs stored, the job list also counts as missing data.
            foreach (var request in new[] { Client.GetAsync(""), Client.GetAsync("9"), Client.GetAsync("GetForeignerUserByCode/9"), Client.GetAsync("GetApplyForJobById?applyJobCode=9") })
            {
                var response = await request;
                // The body is compared as raw text, so it must be exactly the resource message.
                Assert.Equal((HttpStatusCode.BadRequest, RecruitmentCommonRes.NotExistdata), (response.StatusCode, await response.Content.ReadAsStringAsync()));
            }
        }

        [Fact]
        public async Task UnknownCodesAreRefusedAndNothingIsStored()
        {
            // Position 99 does not exist, so the save fails with 500 rather than 400; unknown
            // document type 9 below fails the same way.
            Assert.Equal(HttpStatusCode.InternalServerError, (await Client.PostAsJsonAsync("", new RecruitJobDto { PositionCode = 99, WorkSiteCode = 1 })).StatusCode);
            int code = await NewJob();
            Assert.Equal(HttpStatusCode.InternalServerError, (await Client.PostAsJsonAsync("SaveJobDocumentTypes", new SaveJobDocumentType { recruitJobCode = code, selectedIds = { 9 } })).StatusCode);
            // A fresh context reads what the database holds: only the valid job and no document
            // type link, so neither failed save left a row behind.
            using var context = new DAL.Recruitment.ApplicationContext.RecruitmentContext();
            Assert.Equal((1, 0), (context.Set<RecruitJob>().Count(), context.Set<RecruitJobDocumentType>().Count()));
        }

        [Fact]
        public async Task AWriteLandsInTheAuditTrailWithTheActingUserAndMenu()
        {
            Seed(new SharedKernel.Global.Entities.SystemMenu { SystemMenuCode = 3101, Name = "Job details" });
            int code = await NewJob();
            await Get<int>($"PublishOnline?recruitJobCode={code}");
            await Post<object>("SaveJobDocumentTypes", new SaveJobDocumentType { recruitJobCode = code, selectedIds = { 1 } });
            // The audit trail sits in its own SQLite file, BranchLog.db, in the test folder, and
            // its rows are read back with Dapper.
            using var log = new SqliteConnection($"Data Source={Path.Combine(Folder, "BranchLog.db")}");
            var rows = log.Query<AuditDataModel>("SELECT TableName, Action, KeyValues, UserCode, UserDescription, MenuCode FROM AuditData").ToList();
            // The job's creation row names user 5 as Sara under menu 3102, and its KeyValues is
            // the new code, so the key is logged after the database assigns it.
            Assert.Contains(rows, p => (p.TableName, p.Action, p.KeyValues, p.UserCode, p.UserDescription, p.MenuCode) == ("RecruitJob", "Added", $"{code}", 5, "Sara", 3102));
            // Each of the two posted educations leaves a row of its own.
            Assert.Equal(2, rows.Count(p => p.TableName == "RecruitJobEducation"));
            // Publishing is logged as a modification of the job under menu 3101, and the document
            // type link that follows is logged under 3101 as well.
            Assert.Contains(rows, p => (p.TableName, p.Action, p.MenuCode) == ("RecruitJob", "Modified", 3101));
            Assert.Contains(rows, p => (p.TableName, p.Action, p.MenuCode) == ("RecruitJobDocumentType", "Added", 3101));
        }
    }
}
