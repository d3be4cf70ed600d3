/*
 * Exercises the recruitment repositories through UnitOfWork against the seeded database. Each
 * using block is one unit of work. The checks between blocks read through a new context, so they
 * see only what Commit wrote, not tracked state.
 */
using DAL.Recruitment.Entities;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Tests.Recruitment
{
    public class RepositoryTests : RecruitmentDb
    {
        [Fact]
        public async Task JobOffersAreAddedReadEditedAndUpdated()
        {
            Seed();
            using (var uow = UnitOfWork())
            {
                // With no offers the next serial is 1. After the offer with serial 1 is committed
                // it becomes 2, while a pair with no offers still gets 1.
                Assert.Equal(1, uow.JobOfferRepository.GetMaxSerialNumber(1, 1));
                uow.JobOfferRepository.Add(new JobOffer { RecruitJobCode = 1, ForeignerUserCode = 1, SerialNumber = 1, OfferStatus = 1, JobOfferDetails = { new(), new() } });
                uow.Commit();
                Assert.Equal(2, uow.JobOfferRepository.GetMaxSerialNumber(1, 1));
                Assert.Equal(1, uow.JobOfferRepository.GetMaxSerialNumber(1, 2));
                // 1 is the single RecruitEmployee Seed attaches to foreigner user 1.
                Assert.Equal(1, uow.JobOfferRepository.GetEmployeeCodeCodeByForeignerUserCode(1));
            }
            Assert.True(Context().ApplyForJobs.Single().HaveOffers);
            using (var uow = UnitOfWork())
            {
                var offer = uow.JobOfferRepository.GetOfferDetailsById(1);
                Assert.Equal(2, offer.JobOfferDetails.Count);
                Assert.NotNull(offer.ForeignerUserNavigation);
                // Edit replaces the details: the two stored ones go and the single new one stays,
                // leaving one row.
                uow.JobOfferRepository.Edit(new JobOffer { JobOfferCode = 1, RecruitJobCode = 1, ForeignerUserCode = 1, SerialNumber = 1, OfferStatus = 1, JobOfferDetails = { new() } });
                uow.Commit();
            }
            Assert.Equal(1, Context().JobOfferDetails.Count());
            using (var uow = UnitOfWork())
            {
                // EditNew likewise leaves exactly the three new details on offer 1.
                await uow.JobOfferRepository.EditNew(new JobOffer { JobOfferCode = 1, RecruitJobCode = 1, ForeignerUserCode = 1, SerialNumber = 1, OfferStatus = 1, JobOfferDetails = { new(), new(), new() } });
                uow.Commit();
            }
            Assert.Equal(3, Context().JobOfferDetails.Count(p => p.JobOfferCode == 1));
            using (var uow = UnitOfWork())
            {
                uow.JobOfferRepository.UpdateJobOfferSendEmail(new JobOffer { JobOfferCode = 1, EmailSubject = "Offer", OfferStatus = 9 });
                uow.JobOfferRepository.JobOfferChangeStatus(new JobOffer { JobOfferCode = 1, OfferStatus = 2, EmailContent = "x" });
                uow.Commit();
            }
            var saved = Context().JobOffers.Single();
            // Each partial update writes only its own columns. SendEmail and the subject are set,
            // and the status ends at 2 from JobOfferChangeStatus. Its email content "x" is not
            // stored, and the serial number is untouched.
            Assert.Equal((true, "Offer", null, (byte?)2, 1), (saved.SendEmail, saved.EmailSubject, saved.EmailContent, saved.OfferStatus, saved.SerialNumber));
        }

        [Fact]
        public void JobApplyingStagesComeWithRelatedDataAndChange()
        {
            Seed();
            using (var uow = UnitOfWork())
            {
                var repo = uow.JobApplyingStagesRepository;
                // Seed creates one applying stage. The invitation query returns it with its
                // foreigner user, job stages, work site country and interview stage loaded.
                var stage = Assert.Single(repo.GetCandidatesForInvitation());
                Assert.Single(stage.ForeignerUserNavigation.RecruitEmployees);
                Assert.Single(stage.RecruitJobNavigation.RecruitJobStages);
                Assert.NotNull(stage.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation);
                Assert.NotNull(stage.PersonalInterviewStagesNavigation);
                Assert.NotNull(repo.GetCandidatesForInterviewResultQueryable().Single().InterviewScheduleNavigation);
                // 3 is the GeneralTypeCode Seed gives the job.
                Assert.Equal((byte?)3, repo.GetGeneralTypeForRecJob(1));
                repo.UpdateSendToManger(1);
                repo.Add(new JobApplyingStages { RecruitJobCode = 1, ForeignerUserCode = 1, PersonalInterviewStageCode = 1 });
                uow.Commit();
            }
            using (var uow = UnitOfWork())
            {
                var repo = uow.JobApplyingStagesRepository;
                // The added stage gets code 2 and keeps SendToManger false. UpdateSendToManger(1)
                // set the flag only on the seeded stage.
                Assert.Equal((true, false), (repo.GetJobApplyingStages(1).SendToManger, repo.GetJobApplyingStages(2).SendToManger));
                repo.Remove(repo.GetJobApplyingStages(2));
                uow.Commit();
                Assert.Equal(1, repo.GetAllQueryable().Count());
            }
        }

        [Fact]
        public void AConfigParameterIsReadByItsKey()
        {
            // Values go in by column order, key then value. The doubled quote escapes the
            // apostrophe in the SQL literal.
            Context().Database.ExecuteSqlRaw("INSERT INTO ConfigParameter VALUES ('Rec_Manager''s approval', 'true')");
            using var uow = UnitOfWork();
            Assert.Equal("true", uow.ConfigParameterRepository.GetConfigParameterValueByKey("Rec_Manager's approval"));
        }

        [Fact]
        public void NotificationsAreSavedWithTheirUsers()
        {
            using (var uow = UnitOfWork())
                uow.notificationRepository.Add(new Notification { NotificationUsers = { new() { UserCode = 5 }, new() { UserCode = 6 } } });
            Assert.Equal(new[] { 5, 6 }, Context().Set<NotificationUser>().Where(p => p.NotificationCode == 1).Select(p => p.UserCode).OrderBy(p => p));
        }
    }
}
