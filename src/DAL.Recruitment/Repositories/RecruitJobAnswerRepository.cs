/*
 * Stores the recruitment context given to the constructor and declares no query methods of its
 * own.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobAnswerRepository : IRecruitJobAnswerRepository<RecruitJobAnswer>
    {
        private RecruitmentContext _context;
        public RecruitJobAnswerRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
