using DAL.AdditionalHR.ApplicationContext;
using DAL.Recruitment.ApplicationContext;
using LoggingDB;
using LoggingDB.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using SharedKernel.Global.Entities;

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
        public IEmployeeRepo EmployeeRepo => new EmployeeRepo(context);
        public IRepository<T> Repository<T>() where T : class => new Repository<T>(context);
        public IDbContextTransaction BeginTransaction() => context.Database.BeginTransaction();

        public int Commit()
        {
            var audit = LogData?.IsAuditingDataEnabled == true;
            var logEntries = audit ? AuditEntries() : null;
            var results = context.SaveChanges();
            if (audit && results > 0)
                try { new AuditingDataRepository(ConnectionManager.BranchLogConnectionString).Log(logEntries); } catch (Exception) { }
            return results;
        }

        private List<AuditDataModel> AuditEntries()
        {
            try
            {
                var entries = context.ChangeTracker.Entries().Where(p => p.State is EntityState.Added or EntityState.Deleted or EntityState.Modified).ToList();
                var user = context.Set<SecurityUser>().Single(p => p.SecurityUserCode == LogData.UserCode);
                var menu = context.Set<SystemMenu>().Single(p => p.SystemMenuCode == LogData.MenuCode);
                (LogData.UserDescription, LogData.UserDescriptionAr) = (user.Name, user.Arabic_Name);
                (LogData.MenuDescription, LogData.MenuDescriptionAr) = (menu.Name, menu.Arabic_Name);
                var logDataModel = new LogDataModel();
                var auditing = new AuditingDataRepository(ConnectionManager.BranchLogConnectionString);
                auditing.CopyObject(LogData, ref logDataModel);
                return auditing.GetLogEntries(entries, logDataModel);
            }
            catch (Exception)
            {
                return new List<AuditDataModel>();
            }
        }
    }
}
