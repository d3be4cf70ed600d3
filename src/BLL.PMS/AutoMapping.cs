/*
 * Holds the PMS mapping from the email template entity to the shared template DTO.
 */
using AutoMapper;

namespace BLL.PMS
{
    public class AutoMapping : Profile
    {
        public AutoMapping()
        {
            CreateMap<DAL.PMS.Entities.PerformanceSystem.EmailTemplate, SharedKernel.Global.Dto.EmailTemplateDto>();
        }
    }
}
