/*
 * Declares the LogData property that every service interface here inherits.
 */
using DAL.AdditionalHR;

namespace BLL.AdditionalHR.IAppSerivce;

public interface ILogData
{
    public DAL.Recruitment.LogData LogData { get; set; }
}
