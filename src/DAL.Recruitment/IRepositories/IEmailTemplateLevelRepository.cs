/*
 * Looks up one EmailTemplate by template type, with optional level and general type.
 */
using DAL.Recruitment.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface IEmailTemplateLevelRepository<T>
    {
        EmailTemplate GetEmailTemplate(int emailTemplateTypeCode, int? emailTemplateLevelCode, byte? generalTypeCode);
    }
}
