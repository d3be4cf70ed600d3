/*
 * Reads job applications and candidate stage plans from the RecruitmentContext passed in;
 * SaveInterviewResult also builds one over its own context to read the plan.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.Recruitment.Repositories
{
    public class ApplyForJobsRepository : IApplyForJobsRepository<ApplyForJob>
    {
        private RecruitmentContext _context;
        public ApplyForJobsRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public IQueryable<ApplyForJob> GetAllQueryable()
        {
            // Eager-loads the candidate so callers can read ForeignerUserNavigation without
            // another query; the result stays a query until enumerated.
            return _context.Set<ApplyForJob>().Include(p => p.ForeignerUserNavigation);
        }

        public ApplyForJob GetByAppliedJob(int recruitJobCode, int foreignerUserCode)
        {
            // Returns null when no application matches the job and user.
            return _context.ApplyForJobs.FirstOrDefault(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode);
        }

        public List<ForeignerJobStages> GetForeignerJobStages(int recruitJobCode, int foreignerUserCode)
        {
            // Sorted by StepNumber ascending, which SaveInterviewResult relies on to find the next
            // stage.
            return _context.Set<ForeignerJobStages>().Include(p => p.PersonalInterviewStagesNavigation).Where(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode).OrderBy(p => p.StepNumber).ToList();
        }
    }
}
