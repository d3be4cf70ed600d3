/*
 * Keeps the RecruitmentContext it is given and implements the member-less CV bank interface over
 * RecruitEmployee, adding no queries.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class CVBankRepository : ICVBankRepository<RecruitEmployee>
    {
        private RecruitmentContext _context;
        public CVBankRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
