/*
 * Hands out repositories that all share one AdditionalHRContext, so changes made through any of
 * them are saved together by Commit, which also writes an audit log when LogData enables auditing.
 */
using DAL.AdditionalHR.ApplicationContext;
using Microsoft.EntityFrameworkCore.Storage;

namespace DAL.AdditionalHR.UnitOfWork
{
    public interface IUnitOfWork
    {
        DAL.Recruitment.LogData LogData { get; set; }
        IEmployeeRepo EmployeeRepo { get; }
        IRepository<T> Repository<T>() where T : class;
        int Commit();
        IDbContextTransaction BeginTransaction();
    }

    public class UnitOfWork(AdditionalHRContext context) : IUnitOfWork
    {
        public DAL.Recruitment.LogData LogData { get; set; }
        /// <summary>
        /// A new wrapper is built on every access; tracked state lives in the shared context, so
        /// which instance a caller uses makes no difference.
        /// </summary>
        public IEmployeeRepo EmployeeRepo => new EmployeeRepo(context);
        public IRepository<T> Repository<T>() where T : class => new Repository<T>(context);
        public IDbContextTransaction BeginTransaction() => context.Database.BeginTransaction();

        public int Commit() => DAL.Recruitment.AuditTrail.Commit(context, LogData);
    }
}
