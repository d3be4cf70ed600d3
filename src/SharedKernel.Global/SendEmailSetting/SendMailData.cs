/*
 * Lets a type carry mail settings, which hold only a connection string.
 */
namespace SharedKernel.Global.SendEmailSetting
{
    public interface ISendMailData
    {
        SendMailData SendMailData { get; set; }
    }

    public class SendMailData
    {
        public string ConnectionString { get; set; }
    }
}
