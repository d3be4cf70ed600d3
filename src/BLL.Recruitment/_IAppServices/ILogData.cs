/*
 * Settable log data that Recruitment services hand to the unit of work when writing.
 */
using DAL.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface ILogData
    {
        LogData LogData { get; set; }
    }
}
