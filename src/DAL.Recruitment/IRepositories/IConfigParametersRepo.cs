/*
 * Looks up a configuration parameter's value as a string, by key.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IConfigParametersRepo
    {
        string GetConfigParameterValueByKey(string key);
    }
}
