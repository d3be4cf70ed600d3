using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class ForeignerUsersRepository : IForeignerUsersRepository<ForeignerUser>
    {
        private RecruitmentContext _context;
        public ForeignerUsersRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
