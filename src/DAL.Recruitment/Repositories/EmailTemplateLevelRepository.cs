/*
 * Reads a single email template without change tracking, matched by template type, an optional
 * level and an optional general type.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.Recruitment.Repositories
{
    public class EmailTemplateLevelRepository : IEmailTemplateLevelRepository<EmailTemplateLevel>
    {
        private RecruitmentContext _context;
        public EmailTemplateLevelRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public EmailTemplate GetEmailTemplate(int emailTemplateTypeCode, int? emailTemplateLevelCode, byte? generalTypeCode)
        {
            // A null level matches every level. Rows whose GeneralTypeCode is null act as
            // fallbacks. Descending order puts a matching non-null general type first, because on
            // SQL Server nulls sort lowest. For example, with rows holding 2 and null and
            // generalTypeCode 2, the row with 2 is returned.
            return _context.Set<EmailTemplate>().AsNoTracking()
                .Where(p => p.EmailTemplateTypeCode == emailTemplateTypeCode && (emailTemplateLevelCode == null || p.EmailTemplateLevelCode == emailTemplateLevelCode)
                    && (p.GeneralTypeCode == null || p.GeneralTypeCode == generalTypeCode))
                .OrderByDescending(p => p.GeneralTypeCode).FirstOrDefault();
        }
    }
}
