/*
 * Reads foreign user records in three ways: as a composable query with recruit employees loaded,
 * as one user found by key, or as a list filtered by a set of keys.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.Recruitment.Repositories
{
    public class ForeignerUsersRepository : IForeignerUsersRepository<ForeignerUser>
    {
        private RecruitmentContext _context;
        public ForeignerUsersRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public IQueryable<ForeignerUser> GetAllQueryable()
        {
            // Returns a tracked query that callers can extend before it runs. Each user is loaded
            // with its RecruitEmployees.
            return _context.Set<ForeignerUser>().Include(p => p.RecruitEmployees);
        }

        public ForeignerUser GetForeignerById(int id)
        {
            return _context.Set<ForeignerUser>().Find(id);
        }

        public List<ForeignerUser> GetEmailForeignerUser(List<int> ids)
        {
            // The Contains call becomes an IN clause, so an empty id list returns no users.
            return _context.Set<ForeignerUser>().Where(p => ids.Contains(p.ForeignerUserCode)).ToList();
        }
    }
}
