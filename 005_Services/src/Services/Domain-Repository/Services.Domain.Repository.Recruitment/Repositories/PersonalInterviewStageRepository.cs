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

        public List<PersonalInterviewStages> GetPersonalInterviewStagesRecJob(int? recruitJobCode)
        {
            if (recruitJobCode == null)
                return _context.Set<PersonalInterviewStages>().ToList();
            return _context.Set<RecruitJobStages>().Where(p => p.RecruitJobCode == recruitJobCode)
                .OrderBy(p => p.RecruitJobStageCode).Select(p => p.PersonalInterviewStagesNavigation).ToList();
        }
    }
}
