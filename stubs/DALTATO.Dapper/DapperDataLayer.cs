// Stand-in for DALTATO.Dapper (the maker's framework): runs a query through Dapper on a SQLite connection.
using Dapper;
using Microsoft.Data.Sqlite;

namespace DALTATO.Dapper
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters)
        {
            using var connection = new SqliteConnection(connectionString);
            return connection.Query<T>(sql, new DynamicParameters(parameters)).ToList();
        }
    }
}
