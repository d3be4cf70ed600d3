using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    /// <summary>
    /// Stores the recruitment context given to the constructor and declares no query methods of its
    /// own.
    /// </summary>
    public class RecruitJobStagesRepository : IRecruitJobStagesRepository<RecruitJobStages>
    {
        private RecruitmentContext _context;
        public RecruitJobStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
