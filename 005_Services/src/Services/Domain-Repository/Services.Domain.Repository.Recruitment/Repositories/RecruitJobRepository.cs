using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobRepository : IRecruitJobRepository<RecruitJob>
    {
        private RecruitmentContext _context;
        public RecruitJobRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
