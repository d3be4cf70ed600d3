using DAL.AdditionalHR;

namespace BLL.AdditionalHR.IAppSerivce;

public interface ILogData
{
    public LogData LogData { get; set; }
}
