/*
 * Reads and stages changes to job-applying-stage records through a RecruitmentContext that the
 * repository receives in its constructor and disposes itself. The query methods either load a list
 * with related candidate, interview, job and work-site country data eager-loaded, or return an
 * unexecuted IQueryable that callers can filter further. Add, Remove and UpdateSendToManger only
 * change the context's tracked state and none of them calls SaveChanges, so saving is left to
 * whoever next saves the shared context.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;


namespace DAL.Recruitment.Repositories
{
    public class JobApplyingStagesRepository : IJobApplyingStagesRepository<JobApplyingStages>
    {
        /// <summary>
        /// Set to null once disposed, so a second Dispose call returns early instead of disposing
        /// the context twice.
        /// </summary>
        private RecruitmentContext _context;
        public JobApplyingStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }

        public IEnumerable<JobApplyingStages> GetCandidatesForInvitation()
        {
            // ToList runs the query at once for every stage row with its included graph. A nested
            // path such as RecruitJobNavigation.WorkSiteNavigation.CountryNavigation also loads
            // each navigation along that path.
            return _context.JobApplyingStages
                .Include(p => p.ForeignerUserNavigation)
                .Include(p => p.ForeignerUserNavigation.RecruitEmployees)
                .Include(p => p.PersonalInterviewStagesNavigation)
                .Include(p => p.RecruitJobNavigation.RecruitJobStages)
                .Include(p => p.RecruitJobNavigation)
                .Include(p => p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation)
                .Include(p => p.PersonalInterviewStagesNavigation)
                .ToList();
        }

        public IQueryable<JobApplyingStages> GetCandidatesForInterviewResultQueryable()
        {
            // Unlike GetCandidatesForInvitation, this also includes InterviewScheduleNavigation
            // and returns the query unexecuted, so a caller's Where or paging is translated into
            // the same SQL.
            return _context.JobApplyingStages
                  .Include(p => p.ForeignerUserNavigation)
                  .Include(p => p.ForeignerUserNavigation.RecruitEmployees)
                  .Include(p => p.PersonalInterviewStagesNavigation)
                  .Include(p => p.RecruitJobNavigation.RecruitJobStages)
                  .Include(p => p.InterviewScheduleNavigation)
                  .Include(p => p.RecruitJobNavigation)
                  .Include(p => p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation);
        }

        public IQueryable<JobApplyingStages> GetAllQueryable()
        {
            return _context.JobApplyingStages;
        }

        public JobApplyingStages GetJobApplyingStages(int id)
        {
            return _context.JobApplyingStages.FirstOrDefault(p => p.JobApplyingStageCode == id);
        }
        public byte? GetGeneralTypeForRecJob(int JobApplyingStageCode)
        {
           // Uses two round trips: first the stage row, to read its RecruitJobCode, then the
           // matching recruit job, whose GeneralTypeCode is returned.
           var  jobApplyingStage = _context.JobApplyingStages.FirstOrDefault( p => p.JobApplyingStageCode == JobApplyingStageCode);
            return _context.RecruitJobs.FirstOrDefault(p=> p.RecruitJobCode == jobApplyingStage.RecruitJobCode).GeneralTypeCode;
        }

        public void Add(JobApplyingStages jobApplying)
        {
            _context.JobApplyingStages.Add(jobApplying);
        }

        public void Edit(int id, JobApplyingStages entity)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(JobApplyingStages entity)
        {
            _context.JobApplyingStages.Remove(entity);
        }

        public void Edit(JobApplyingStages entity)
        {
            throw new System.NotImplementedException();
        }

        public void UpdateSendToManger(int id)
        {
            var jobApplyingStage = _context.JobApplyingStages.SingleOrDefault(p => p.JobApplyingStageCode == id);
            jobApplyingStage.SendToManger=  true;
            // Marking the whole entry Modified makes the next SaveChanges write every column of
            // the row, not just SendToManger.
            _context.Entry(jobApplyingStage).State = EntityState.Modified;
        }
    }

}
