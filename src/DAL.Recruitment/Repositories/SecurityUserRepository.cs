/*
 * Fetches the shared security user entities whose codes appear in a given list, using the
 * recruitment context.
 */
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

        public List<SharedKernel.Global.Entities.SecurityUser> GetUsersByIds(List<int> ids)
        {
            // The list becomes an IN clause. Duplicate ids still return each user once, and an
            // empty list returns no users.
            return _context.SecurityUser.Where(p => ids.Contains(p.SecurityUserCode)).ToList();
        }
    }
}
