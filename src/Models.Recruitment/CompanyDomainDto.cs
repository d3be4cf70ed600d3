/*
 * Company domain lookup with English and Arabic names.
 */
namespace Models.Recruitment
{
    public class CompanyDomainDto
    {
        public int CompanyDomainCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
