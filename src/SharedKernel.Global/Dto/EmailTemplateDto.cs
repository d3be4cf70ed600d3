/*
 * Email template shape: key, subject and body, a subset of the EmailTemplate table.
 */
namespace SharedKernel.Global.Dto
{
    public class EmailTemplateDto
    {
        public int EmailTemplateCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
