// Stands in for the maker's LoggingDB library (audit trail writer): turns changed EF entries into audit rows
// and writes them to the AuditData table of the log database (SQLite).
using Dapper;
using LoggingDB.Model;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Reflection;
using System.Text.Json;

namespace LoggingDB
{
    public class AuditingDataRepository
    {
        private readonly string _connectionString;

        public AuditingDataRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void CopyObject<TSource, TTarget>(TSource source, ref TTarget target)
        {
            foreach (var member in typeof(TTarget).GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                switch (typeof(TSource).GetMember(member.Name, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault())
                {
                    case FieldInfo f: value = f.GetValue(source); break;
                    case PropertyInfo { CanRead: true } p: value = p.GetValue(source); break;
                    default: continue;
                }
                if (member is FieldInfo field) field.SetValue(target, value);
                else if (member is PropertyInfo { CanWrite: true } property) property.SetValue(target, value);
            }
        }

        public List<AuditDataModel> GetLogEntries(List<EntityEntry> entries, LogDataModel logData)
        {
            var date = DateTime.Now;
            return entries.Where(entry => !entry.Metadata.IsOwned() || !entries.Any(owner => owner.References.Any(r => r.TargetEntry?.Entity == entry.Entity))).Select(entry => new AuditDataModel
            {
                Entry = entry,
                TableName = entry.Metadata.GetTableName() ?? entry.Metadata.ClrType.Name,
                Action = entry.State.ToString(),
                KeyValues = entry.State == EntityState.Added ? null : KeyValues(entry),
                OldValues = entry.State == EntityState.Added ? null : Values(entry, p => p.OriginalValue),
                NewValues = entry.State == EntityState.Modified ? Values(entry, p => p.CurrentValue) : null,
                UserCode = logData.UserCode,
                UserDescription = logData.UserDescription,
                UserDescriptionAr = logData.UserDescriptionAr,
                MenuCode = logData.MenuCode,
                MenuDescription = logData.MenuDescription,
                MenuDescriptionAr = logData.MenuDescriptionAr,
                IPAddress = logData.IPAddress,
                UserNameWin = logData.UserNameWin,
                ActionDate = date
            }).ToList();
        }

        public void Log(List<AuditDataModel> logEntries)
        {
            foreach (var row in logEntries.Where(p => p.Action == nameof(EntityState.Added) && p.Entry != null))
            {
                row.KeyValues = KeyValues(row.Entry);
                row.NewValues = Values(row.Entry, p => p.CurrentValue);
            }
            using var connection = new SqliteConnection(_connectionString);
            connection.Open();
            using var transaction = connection.BeginTransaction();
            connection.Execute(@"CREATE TABLE IF NOT EXISTS AuditData (AuditDataCode INTEGER PRIMARY KEY AUTOINCREMENT, TableName TEXT, KeyValues TEXT,
                Action TEXT, OldValues TEXT, NewValues TEXT, UserCode INTEGER, UserDescription TEXT, UserDescriptionAr TEXT, MenuCode INTEGER,
                MenuDescription TEXT, MenuDescriptionAr TEXT, IPAddress TEXT, UserNameWin TEXT, ActionDate TEXT)", transaction: transaction);
            connection.Execute(@"INSERT INTO AuditData (TableName, KeyValues, Action, OldValues, NewValues, UserCode, UserDescription, UserDescriptionAr,
                MenuCode, MenuDescription, MenuDescriptionAr, IPAddress, UserNameWin, ActionDate) VALUES (@TableName, @KeyValues, @Action, @OldValues,
                @NewValues, @UserCode, @UserDescription, @UserDescriptionAr, @MenuCode, @MenuDescription, @MenuDescriptionAr, @IPAddress, @UserNameWin,
                @ActionDate)", logEntries, transaction);
            transaction.Commit();
        }

        private static string KeyValues(EntityEntry entry) =>
            string.Join(",", entry.Metadata.FindPrimaryKey().Properties.Select(p => entry.Property(p.Name).CurrentValue));

        private static string Values(EntityEntry entry, Func<PropertyEntry, object> value) =>
            JsonSerializer.Serialize(entry.Properties.Select(p => (Name: p.Metadata.Name, Property: p))
                .Concat(entry.References.Where(r => r.TargetEntry?.Metadata.IsOwned() == true).SelectMany(r => r.TargetEntry.Properties
                    .Where(p => !p.Metadata.IsKey()).Select(p => (Name: r.Metadata.Name + "_" + p.Metadata.Name, Property: p))))
                .Where(p => entry.State != EntityState.Modified || p.Property.IsModified || p.Property.EntityEntry.State == EntityState.Added)
                .ToDictionary(p => p.Name, p => value(p.Property)));
    }
}
