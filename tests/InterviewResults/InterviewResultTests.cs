/*
 * Tests the interview-result service against a seeded recruitment database. It covers listing,
 * searching, saving and removing company domains, reading a candidate's stage detail, and saving
 * pass or fail results. The constructor sets static mail, folder and key settings so each test
 * writes mail and files under its own folder. SeedInterview builds one candidate at stage 1 of a
 * two-stage job and returns the detail DTO that the save tests edit and send back. Assertions then
 * read the database, the stage folder and the mail pickup folder to check what a save left behind.
 */
using AutoMapper;
using BLL.Recruitment;
using BLL.Recruitment._IAppServices;
using BLL.Recruitment.AppServices;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.BLL;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;
using Tests.Recruitment;
using Xunit;

namespace Tests.InterviewResults
{
    public class InterviewResultTests : RecruitmentDb
    {
        /// <summary>
        /// Built once for the class and shared by every service instance the tests create.
        /// </summary>
        private static readonly IMapper Mapper = new MapperConfiguration(c => c.AddProfile<AutoMapping>()).CreateMapper();
        /// <summary>
        /// Folder where the seeded stage's attachments are expected. It sits under the results path
        /// set in the constructor, so the seed writes its old file here and the save tests look for
        /// new files here.
        /// </summary>
        private string StageFolder => Path.Combine(Folder, "results", "0000001");
        /// <summary>
        /// Every mail written to the pickup folder, as raw text, or an empty list when the folder
        /// does not exist, so tests that send nothing don't fail on a missing directory.
        /// </summary>
        private List<string> Mails() => Directory.Exists(MailExtensions.PickupDirectory) ? Directory.GetFiles(MailExtensions.PickupDirectory).Select(File.ReadAllText).ToList() : new();

        public InterviewResultTests()
        {
            // These settings are static, so each test's constructor resets them to point at its
            // own folder before any service call reads them.
            MailExtensions.From = "hr@example.com";
            MailExtensions.PickupDirectory = Path.Combine(Folder, "mail");
            // StageFolder is built under this same path, so the two must stay in step.
            AppConfiguration.RecruitmentFolderInterviewResult = Path.Combine(Folder, "results") + Path.DirectorySeparatorChar;
            AppConfiguration.EmailFilesInterviewResultFolder = AppConfiguration.EmailFilesRecruitmentUserInterviewFolder = Path.Combine(Folder, "images");
            // The pass test derives its AES key from this same string to decrypt the notification
            // link, so changing it here means changing it there.
            AppConfiguration.UrlEncryptionKey = "url key";
        }

        /// <summary>
        /// Each call builds a service over a new unit of work, so a read that follows a save goes
        /// through a fresh unit of work.
        /// </summary>
        private IInterviewResultService Service() => new InterviewResultService(UnitOfWork(), Mapper) { LogData = LogData.CreateLogData("10.0.0.7", 1, 1, "sara", false) };

        /// <summary>
        /// Seeds one candidate applying to a job at stage 1 of two stages. The seed includes an
        /// earlier stage detail (attend time 10:00, evaluation value 4), one stored file both as a
        /// row and on disk, a responsible user for stage 2, and three templates: pass, fail and the
        /// next-stage notice. It then reads the invitation result and returns its detail DTO.
        /// </summary>
        private JobApplyingStageDetailDto SeedInterview()
        {
            using (var c = Context())
            {
                c.AddRange(new JobApplyingStages
                {
                    RecruitJobNavigation = new RecruitJob { GeneralTypeCode = 3, PositionNavigation = new Position { Name = "Developer" } },
                    ForeignerUserNavigation = new ForeignerUser { Name = "Omar", Email = "omar@example.com" },
                    PersonalInterviewStagesNavigation = new PersonalInterviewStages { PersonalInterviewStageCode = 1, Name = "HR interview", NeedInvatition = true }
                },
                new PersonalInterviewStages { PersonalInterviewStageCode = 2, Name = "Technical interview" },
                new EvaluationInterviewStage { PersonalInterviewStageCode = 1, EvaluationParameterNavigation = new EvaluationParameter { Name = "Communication", MaxValueDegree = 5, EvaluationParameterChoices = { new() { Description = "Good" } } } },
                new ApplyForJob { RecruitJobCode = 1, ForeignerUserCode = 1, PersonalInterviewStageCode = 1 },
                new ForeignerJobStages { RecruitJobCode = 1, ForeignerUserCode = 1, PersonalInterviewStageCode = 1, StepNumber = 1 },
                new ForeignerJobStages { RecruitJobCode = 1, ForeignerUserCode = 1, PersonalInterviewStageCode = 2, StepNumber = 2, UserCodeResponsibleInterview = "1" },
                new JobApplyingStageDetail { JobApplyingStageCode = 1, FromTime = new TimeSpan(10, 0, 0), JobApplyingStageEvaluations = { new() { EvaluationInterviewStageCode = 1, ParameterValue = "4" } } },
                new JobApplyingStageFiles { JobApplyingStageCode = 1, FileName = "old.pdf" },
                new SecurityUser { Name = "Sara", Email = "sara@example.com" },
                new EmailTemplate { EmailTemplateTypeCode = 1, Subject = "Result", Body = "Dear @Model.CandidateName, you passed stage @Model.StageNumber of @Model.StageCount" },
                new EmailTemplate { EmailTemplateTypeCode = 2, Subject = "Result", Body = "Dear @Model.CandidateName, sorry" },
                new EmailTemplate { EmailTemplateTypeCode = 3, Subject = "Ready", Body = "@Model.CandidateName is ready for @Model.StageName" });
                // Keys are generated into an empty database, so the first row of each table gets
                // code 1, which the explicit codes in the seed (job 1, user 1, stage detail 1)
                // rely on.
                c.SaveChanges();
            }
            // The old file on disk lets the pass test check that saving new files leaves only the
            // new one in the folder.
            Directory.CreateDirectory(StageFolder);
            File.WriteAllText(Path.Combine(StageFolder, "old.pdf"), "old");
            // The last argument, 7, comes back as the detail's ModifiedBy, as the read test
            // checks.
            return Service().GetInvitationResult(1, 1, 1, 1, 7).JobApplyingStageDetailDto;
        }

        [Fact]
        public void CompanyDomainsAreListedSearchedSavedAndRemoved()
        {
            var service = Service();
            // With no domains yet, GetAll throws rather than returning an empty list.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, Assert.Throws<CustomException>(() => service.GetAll()).Message);
            var banking = new CompanyDomainDto { Name = "Banking", Arabic_Name = "البنوك" };
            foreach (var dto in new[] { banking, new CompanyDomainDto { Name = "Health" }, new CompanyDomainDto { Name = "Retail" } })
                service.Save(dto);
            // Save writes the generated key back into the DTO it was given, and the first saved
            // domain gets code 1.
            Assert.Equal(1, banking.CompanyDomainCode);
            // Passing a key updates that domain; the next check shows that the missing Arabic name
            // overwrote the stored one with null.
            service.Save(new CompanyDomainDto { Name = "Banks" }, 1);
            Assert.Equal(("Banks", null), (Service().GetById(1).Name, Service().GetById(1).Arabic_Name));
            // Quick search "e" matches Health and Retail but not Banks, so TotalCount is 2, and
            // page 2 with size 1 holds only the second match, Retail.
            var page = Service().GetAllSearch(new QuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "e", PagingRequest = new PagingRequest { PageNumber = 2, PageSize = 1 } });
            Assert.Equal((2, "Retail"), (page.TotalCount, page.Items.Single().Name));
            // Remove returns 1 for the one domain it deleted.
            Assert.Equal(1, Service().Remove(3));
            Assert.Equal(new[] { "Banks", "Health" }, Service().GetAll().Select(p => p.Name));
        }

        [Fact]
        public void RemovingADomainIsRefusedWhileAnExperienceUsesItAndWhenMissing()
        {
            using (var c = Context())
            {
                // The experience row pointing at domain 1 is what blocks its removal below.
                c.AddRange(new CompanyDomain { Name = "Banking" }, new RecruitEmployeeExperiance { CompanyDomainCode = 1 });
                c.SaveChanges();
            }
            Assert.Equal(RecruitmentCommonRes.MsgCompanyDomainRelatedToJobs, Assert.Throws<CustomException>(() => Service().Remove(1)).Message);
            // A code with no domain gets the not-found message instead.
            Assert.Equal(RecruitmentCommonRes.NotExistdata, Assert.Throws<CustomException>(() => Service().Remove(2)).Message);
            // Neither refused removal deleted anything.
            Assert.Single(Context().Set<CompanyDomain>());
        }

        [Fact]
        public void InterviewResultsAreReadWithTheStageDetailFilesAndEvaluations()
        {
            var detail = SeedInterview();
            var service = Service();
            // Searching by apply-for-job code finds the single seeded candidate, with job and
            // stage names joined in.
            var row = Assert.Single(service.GetCandidatesForInterviewResult(new CandidateApplyingStagesSearch { SrchApplyForJobCode = 1, PagingRequest = new() }).Items);
            Assert.Equal(("Omar", "Developer", "HR interview"), (row.CandidateName, row.JobName, row.PersonalInterviewStageName));
            // Stage 2 finds nobody, since the candidate's application is still at stage 1.
            Assert.Empty(service.GetCandidatesForInterviewResult(new CandidateApplyingStagesSearch { SrchInterviewStageCode = 2, PagingRequest = new() }).Items);
            Assert.Equal(("Omar", "Developer", "HR interview", "old.pdf"), (detail.CandidateName, detail.JobPositionName, detail.PersonalInterviewStageName, detail.Rec_JobApplyingStageFiles.Single().FileName));
            // AttendTime comes from the stored detail's FromTime.
            Assert.Equal(((byte?)1, (byte?)0, (int?)7, new TimeSpan(10, 0, 0)), (detail.AttendInterview, detail.HasAnotherInterview, detail.ModifiedBy, detail.AttendTime));
            // The modification date is given in the Hijri calendar as dd/MM/yyyy, so its year
            // starts with 14.
            Assert.Matches(@"^\d\d/\d\d/14\d\d$", detail.ModificationDateHijri);
            var evaluation = Assert.Single(detail.JobApplyingStageEvaluations);
            Assert.Equal(("Communication", 5, "4", "Good"), (evaluation.ParameterName, evaluation.MaxValueDegree, evaluation.ParameterValue, evaluation.EvaluationParameterChoice.Single().Description));
            var details = service.GetInterviewDetails(1, 1, 1, 1);
            Assert.Equal(("Omar", "Developer", "4"), (details.CandidateName, details.JobName, details.JobApplyingStageDetails.Single().JobApplyingStageEvaluations.Single().ParameterValue));
            // PathUrl is the stage folder joined with the stored file name.
            Assert.Equal(Path.Combine(StageFolder, "old.pdf"), details.JobApplyingStageFiles.Single().PathUrl);
        }

        [Fact]
        public async Task SavingAPassStoresTheResultAndFilesMailsTheCandidateAndNotifiesTheNextStage()
        {
            var model = SeedInterview();
            // Result status 1 takes the pass path here; the fail test uses 2.
            model.ResultStatus = 1;
            model.JobApplyingStageEvaluations.Single().ParameterValue = "5";
            // The sent file list replaces the stored one, and its content arrives as Base64 and is
            // written to disk decoded.
            model.Rec_JobApplyingStageFiles = new() { new() { FileName = "cv.txt", FileBase64 = Convert.ToBase64String("hello"u8.ToArray()) } };
            var service = Service();
            service.SaveInterviewResult(model);
            using var c = Context();
            // The save updated the evaluation to 5, replaced the file row, and moved the
            // application on to stage 2.
            Assert.Equal(("5", "cv.txt", (int?)2), (c.Set<JobApplyingStageEvaluation>().Single().ParameterValue, c.Set<JobApplyingStageFiles>().Single().FileName, c.ApplyForJobs.Single().PersonalInterviewStageCode));
            Assert.Equal("hello", File.ReadAllText(Assert.Single(Directory.GetFiles(StageFolder), p => p.EndsWith("cv.txt"))));
            // The seeded old file is gone, so only the new file remains.
            Assert.Single(Directory.GetFiles(StageFolder));
            // The pass template is filled with the stage number and the count of the job's stages:
            // stage 1 of 2.
            Assert.Contains(Mails(), m => m.Contains("To: \"Omar\" <omar@example.com>") && m.Contains("Dear Omar, you passed stage 1 of 2"));
            // The user named responsible for stage 2 is mailed the next-stage template with that
            // stage's name.
            Assert.Contains(Mails(), m => m.Contains("To: \"Sara\" <sara@example.com>") && m.Contains("Omar is ready for Technical interview"));
            var notification = c.Set<Notification>().Include(p => p.NotificationUsers).Single();
            Assert.Equal((1, "Omar is ready for Technical interview", (int?)2), (notification.NotificationUsers.Single().UserCode, notification.Body, notification.PersonalInterviewStageCode));
            // Filling the template for the notification leaves the stored template body unchanged.
            Assert.Equal("@Model.CandidateName is ready for @Model.StageName", c.Set<EmailTemplate>().Single(p => p.EmailTemplateTypeCode == 3).Body);
            Assert.StartsWith("/Recruitment/InterviewResult?SrchApplyForJobCode=", notification.NotificationUrl);
            // The value after the first '=' is Base64Url text holding a 16-byte IV followed by
            // AES-CBC ciphertext. The key is the SHA-256 of the URL key set in the constructor,
            // and the text decrypts to the apply-for-job code 1.
            var link = Base64Url.DecodeFromChars(notification.NotificationUrl.Split('=', '&')[1]);
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData("url key"u8);
            Assert.Equal("1", Encoding.UTF8.GetString(aes.DecryptCbc(link[16..], link[..16])));
            // RemoveAttachment deletes the whole stage folder, not just the file.
            await service.RemoveAttachment(c.Set<JobApplyingStageDetail>().Single());
            Assert.False(Directory.Exists(StageFolder));
        }

        [Fact]
        public void AFailIsMailedWithoutNotificationAndFileNamesWithPathPartsAreNotWritten()
        {
            var model = SeedInterview();
            model.ResultStatus = 2;
            // Both files carry the same content. The one whose name holds a parent-directory part
            // must not be written outside the stage folder, while the plain one lands inside it.
            model.Rec_JobApplyingStageFiles = new() { new() { FileName = "../evil.txt", FileBase64 = "aGk=" }, new() { FileName = "ok.txt", FileBase64 = "aGk=" } };
            Service().SaveInterviewResult(model);
            Assert.False(File.Exists(Path.Combine(Folder, "results", "evil.txt")));
            Assert.Equal(new[] { "ok.txt" }, Directory.GetFiles(StageFolder).Select(Path.GetFileName));
            // A fail sends exactly one mail, the fail template to the candidate, and no next-stage
            // notice.
            Assert.Contains("Dear Omar, sorry", Assert.Single(Mails()));
            // A fail sets PassedStages to false.
            Assert.False(Context().ApplyForJobs.Single().PassedStages);
            Assert.Empty(Context().Set<Notification>());
        }

        [Fact]
        public void APassCorrectingAFailMovesTheCandidateOnAndNotifiesTheNextStage()
        {
            var model = SeedInterview();
            model.ResultStatus = 2;
            Service().SaveInterviewResult(model);
            // Saving a pass over the earlier fail clears PassedStages back to null and raises the
            // next-stage notification that the fail did not.
            model.ResultStatus = 1;
            Service().SaveInterviewResult(model);
            Assert.Equal(((bool?)null, "Omar is ready for Technical interview"), (Context().ApplyForJobs.Single().PassedStages, Context().Set<Notification>().Single().Body));
        }

        [Fact]
        public void WithMailsAfterTheFinalStageAPassedStageIsNotMailedToTheCandidate()
        {
            var model = SeedInterview();
            // The positional insert turns this flag on for the service to read.
            Context().Database.ExecuteSqlRaw("INSERT INTO ConfigParameter VALUES ('Rec_SendEmailInterviewStageAfterFinalStage', 'true')");
            model.ResultStatus = 1;
            Service().SaveInterviewResult(model);
            // With the flag on, the single mail sent goes to someone other than the candidate.
            Assert.DoesNotContain("omar@example.com", Assert.Single(Mails()));
        }
    }
}
