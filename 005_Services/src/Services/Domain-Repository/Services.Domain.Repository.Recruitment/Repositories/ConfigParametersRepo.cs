using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class ConfigParametersRepo : IConfigParametersRepo
    {
        private RecruitmentContext _context;
        public ConfigParametersRepo(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
