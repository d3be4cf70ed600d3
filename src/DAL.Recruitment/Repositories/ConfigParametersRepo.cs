/*
 * Looks up one configuration value by its key with a Dapper query, run on the connection string
 * taken from the recruitment context.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;
using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;

namespace DAL.Recruitment.Repositories
{
    public class ConfigParametersRepo : IConfigParametersRepo
    {
        private RecruitmentContext _context;
        public ConfigParametersRepo(RecruitmentContext context)
        {
            _context = context;
        }

        public string GetConfigParameterValueByKey(string key)
        {
            // The key is bound as the ConfigKey parameter. If no row matches, FirstOrDefault
            // returns null.
            return DapperDataLayer.Query<string>(_context.Database.GetConnectionString(), ConfigParametersKeys.QueryGetConfigParameterValueByKey, new Dictionary<string, object> { { "ConfigKey", key } }).FirstOrDefault();
        }
    }
}
