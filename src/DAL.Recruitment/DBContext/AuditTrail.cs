/*
 * Saves a DbContext and, when auditing is enabled, sends the changes it saved to a separate log
 * store. Log entries are gathered before SaveChanges because saving resets tracked entries to
 * Unchanged, after which added, modified and deleted rows could no longer be told apart.
 */
using LoggingDB;
using LoggingDB.Model;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment
{
    public static class AuditTrail
    {
        public static int Commit(DbContext context, LogData logData)
        {
            var logEntries = logData != null && logData.IsAuditingDataEnabled ? GetLogEntries(context, logData) : null;
            int results = context.SaveChanges();
            // Nothing is logged when the save wrote no rows; an exception from the logging call is
            // caught, so the save count is still returned.
            if (logEntries != null && results > 0)
            {
                try { new AuditingDataRepository(ApplicationContext.ConnectionManager.BranchLogConnectionString).Log(logEntries); }
                catch (Exception) { }
            }
            return results;
        }

        private static List<AuditDataModel> GetLogEntries(DbContext context, LogData logData)
        {
            try
            {
                var entries = context.ChangeTracker.Entries().Where(p => p.State is EntityState.Added or EntityState.Deleted or EntityState.Modified).ToList();
                // Single throws for an unknown user or menu code; the catch then returns an empty
                // list, and the save goes ahead.
                var user = context.Set<SecurityUser>().Single(p => p.SecurityUserCode == logData.UserCode);
                var menu = context.Set<SystemMenu>().Single(p => p.SystemMenuCode == logData.MenuCode);
                (logData.UserDescription, logData.UserDescriptionAr, logData.MenuDescription, logData.MenuDescriptionAr) = (user.Name, user.Arabic_Name, menu.Name, menu.Arabic_Name);
                var logDataModel = new LogDataModel();
                var auditingData = new AuditingDataRepository(ApplicationContext.ConnectionManager.BranchLogConnectionString);
                auditingData.CopyObject(logData, ref logDataModel);
                return auditingData.GetLogEntries(entries, logDataModel);
            }
            catch (Exception)
            {
                return new List<AuditDataModel>();
            }
        }
    }
}
