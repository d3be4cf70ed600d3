using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class CandidateApplyingStagesRepository : ICandidateApplyingStagesRepository
    {
        private RecruitmentContext _context;
        public CandidateApplyingStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
