using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class PersonalInterviewStageRepository : IPersonalInterviewStageRepository<PersonalInterviewStages>
    {
        private RecruitmentContext _context;
        public PersonalInterviewStageRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
