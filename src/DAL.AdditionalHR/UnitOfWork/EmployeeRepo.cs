/*
 * Checks whether one employee row also satisfies an extra SQL condition, returning that employee's
 * code on a match and null when no row comes back.
 */
using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global;

namespace DAL.AdditionalHR.UnitOfWork
{
    public interface IEmployeeRepo
    {
        int? GetSurveyEmployeeFilterByEmployee(string filterText, Languages language, int? employeeCode);
    }

    public class EmployeeRepo(DbContext context) : IEmployeeRepo
    {
        public int? GetSurveyEmployeeFilterByEmployee(string filterText, Languages language, int? employeeCode)
        {
            // With filterText "A = 1 OR B = 2" the query ends "AND (A = 1 OR B = 2)"; the
            // parentheses keep the OR from widening the match beyond this employee. A blank filter
            // only checks that the employee row exists.
            var sql = "SELECT EmployeeCode FROM Employee WHERE EmployeeCode = @EmployeeCode" + (string.IsNullOrWhiteSpace(filterText) ? "" : $" AND ({filterText})");
            return DapperDataLayer.Query<int?>(context.Database.GetConnectionString(), sql, new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }
    }
}
