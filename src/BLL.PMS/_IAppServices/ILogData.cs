/*
 * Exposes a settable Recruitment `LogData` for PMS services.
 */
namespace BLL.PMS._IAppServices
{
    public interface ILogData
    {
        DAL.Recruitment.LogData LogData { get; set; }
    }
}
