/*
 * Stores the recruitment context given to the constructor and declares no queries of its own.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class ForeignerJobStagesRepository : IForeignerJobStagesRepository
    {
        private RecruitmentContext _context;
        public ForeignerJobStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
