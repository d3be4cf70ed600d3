using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;

namespace DAL.Recruitment.Repositories
{
    public class EmailTemplateLevelRepository : IEmailTemplateLevelRepository<EmailTemplateLevel>
    {
        private RecruitmentContext _context;
        public EmailTemplateLevelRepository(RecruitmentContext context)
        {
            _context = context;
        }
    }
}
