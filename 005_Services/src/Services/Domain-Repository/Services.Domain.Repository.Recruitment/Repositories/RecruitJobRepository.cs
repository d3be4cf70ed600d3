using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using SharedKernel.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobRepository : IRecruitJobRepository<RecruitJob>
    {
        private RecruitmentContext _context;
        public RecruitJobRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public RecruitJob GetById(int id)
        {
            return _context.RecruitJobs.Find(id);
        }

        public string GetJobName(int recruitJobCode)
        {
            return _context.RecruitJobs.Where(p => p.RecruitJobCode == recruitJobCode)
                .Select(p => HeaderDataProperties.IsArabicLanguage ? p.PositionNavigation.Arabic_Name : p.PositionNavigation.Name).FirstOrDefault();
        }
    }
}
