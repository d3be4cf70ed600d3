using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class SecurityUserRepository : ISecurityUserRepository<SharedKernel.Global.Entities.SecurityUser>
    {
        private RecruitmentContext _context;
        public SecurityUserRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
