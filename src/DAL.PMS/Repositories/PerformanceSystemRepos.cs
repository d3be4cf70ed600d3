/*
 * Small query repositories for the performance system: manager lookup per employee and user type,
 * approval records, configuration values and email templates. CompetencyApprovalRepo reuses
 * AppEmployeeEvaluationRepo over its own context, and PerformanceSysCommonRepo serves two
 * interfaces.
 */
using DAL.PMS.Entities.PerformanceSystem;
using Microsoft.EntityFrameworkCore;

namespace DAL.PMS.Repositories
{
    public interface IAppEmployeeEvaluationRepo
    {
        int? GetEmployeeMangerCode(int employeeCode, int userTypeCode);
    }

    public interface ICompetencyApprovalRepo : IRepo<CompetencyApproval>
    {
        int? GetEmployeeMangerCode(int employeeCode, int userTypeCode, string departmentCode, string sectionCode);
    }

    public interface IConfigParameterRepo
    {
        string GetConfigParameterValueByKey(string key);
    }

    public interface IPerformanceSysCommonRepo
    {
        EmailTemplate GetEmailTemplate(int emailTemplateCode);
    }

    public class AppEmployeeEvaluationRepo : IAppEmployeeEvaluationRepo
    {
        private readonly DbContext _context;

        /// <summary>
        /// Takes the base DbContext type so other repositories can build one from the context they
        /// already hold.
        /// </summary>
        public AppEmployeeEvaluationRepo(DbContext context)
        {
            _context = context;
        }

        public int? GetEmployeeMangerCode(int employeeCode, int userTypeCode)
        {
            // The cast to int? makes a missing row yield null instead of 0; for example, employee
            // 5 with no manager row for user type 2 returns null. With several matching rows, the
            // first one the database returns wins.
            return _context.Set<EmployeeManager>().Where(p => p.EmployeeCode == employeeCode && p.UserTypeCode == userTypeCode).Select(p => (int?)p.ManagerCode).FirstOrDefault();
        }
    }

    public class CompetencyApprovalRepo : Repo<CompetencyApproval>, ICompetencyApprovalRepo
    {
        public CompetencyApprovalRepo(PMSContext context) : base(context) { }

        public int? GetEmployeeMangerCode(int employeeCode, int userTypeCode, string departmentCode, string sectionCode)
        {
            return new AppEmployeeEvaluationRepo(_context).GetEmployeeMangerCode(employeeCode, userTypeCode);
        }
    }

    public class PerformanceSysCommonRepo : IPerformanceSysCommonRepo, IConfigParameterRepo
    {
        private readonly PMSContext _context;

        public PerformanceSysCommonRepo(PMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Find checks entities already tracked by the context before querying, and returns null
        /// for an unknown code.
        /// </summary>
        public EmailTemplate GetEmailTemplate(int emailTemplateCode) => _context.Set<EmailTemplate>().Find(emailTemplateCode);

        public string GetConfigParameterValueByKey(string key)
        {
            // Returns null when the key is absent.
            return _context.Set<ConfigParameter>().Where(p => p.ConfigKey == key).Select(p => p.ConfigValue).FirstOrDefault();
        }
    }
}
