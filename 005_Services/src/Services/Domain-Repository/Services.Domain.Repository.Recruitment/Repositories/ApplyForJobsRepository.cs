using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class ApplyForJobsRepository : IApplyForJobsRepository<ApplyForJob>
    {
        private RecruitmentContext _context;
        public ApplyForJobsRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
