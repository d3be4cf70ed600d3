/*
 * Stores the recruitment context given to the constructor and declares no queries of its own.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class InterviewScheduleRepository : IInterviewScheduleRepository
    {
        private RecruitmentContext _context;
        public InterviewScheduleRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
