/*
 * Stores the recruitment context given to the constructor and declares no queries of its own.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeDataRepository : IRecruitEmployeeDataRepository
    {
        private RecruitmentContext _context;
        public RecruitEmployeeDataRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
