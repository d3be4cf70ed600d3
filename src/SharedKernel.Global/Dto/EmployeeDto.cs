/*
 * Basic employee shape: key, English and Arabic names, and email address.
 */
namespace SharedKernel.Global.Dto
{
    public class EmployeeDto
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EMail { get; set; }
    }
}
