/*
 * Stores the recruitment context given to the constructor and declares no other members or
 * queries.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class CommonRepo : ICommonRepo
    {
        private RecruitmentContext _context;
        public CommonRepo(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
