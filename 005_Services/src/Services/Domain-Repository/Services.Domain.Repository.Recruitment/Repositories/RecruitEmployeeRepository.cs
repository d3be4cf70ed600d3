using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeRepository : IRecruitEmployeeRepository<RecruitEmployee>
    {
        private RecruitmentContext _context;
        public RecruitEmployeeRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
