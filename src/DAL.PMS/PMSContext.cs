/*
 * EF Core context for the performance system on SQLite, using lazy-loading proxies and building
 * its model from every public entity class in one namespace plus two shared security types.
 */
using Microsoft.EntityFrameworkCore;

namespace DAL.PMS
{
    public class PMSContext : DbContext
    {
        private readonly string _connectionString;

        public PMSContext(string connectionString)
        {
            _connectionString = connectionString;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseLazyLoadingProxies().UseSqlite(_connectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // This is an exact namespace match: a public class added to
            // DAL.PMS.Entities.PerformanceSystem becomes an entity and needs a key, while classes
            // in sub-namespaces are left out.
            foreach (var type in GetType().Assembly.GetTypes().Where(p => p.IsPublic && p.Namespace == typeof(Entities.PerformanceSystem.Employee).Namespace))
                modelBuilder.Entity(type);
            // AuditTrail.GetLogEntries queries SecurityUser and SystemMenu through Set<T>(), so
            // both must be in the model.
            modelBuilder.Entity<SharedKernel.Global.Entities.SystemMenu>();
            modelBuilder.Entity<SharedKernel.Global.Entities.SecurityUser>();
        }
    }
}
