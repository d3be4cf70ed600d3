/*
 * Each test instance builds its own factory in the constructor and removes its databases and
 * folder in Dispose.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;

namespace Tests
{
    // The real Program, its databases and mail folder pointed at a temp folder of the test's own.
    public abstract class ProgramTest : IDisposable
    {
        protected readonly string Folder = Directory.CreateTempSubdirectory("hr").FullName;
        protected readonly WebApplicationFactory<Program> Factory;

        protected ProgramTest()
        {
            Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
            {
                foreach (var db in new[] { "Branch", "BranchLog", "AdditionalHR", "PMS" })
                    b.UseSetting($"ConnectionStrings:{db}", $"Data Source={Path.Combine(Folder, db + ".db")}");
                b.UseSetting("Mail:PickupDirectory", Path.Combine(Folder, "mail"));
            });
        }

        /// <summary>
        /// The scope is never disposed, and each call gets fresh scoped services.
        /// </summary>
        protected T Resolve<T>() => Factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

        public void Dispose()
        {
            Factory.Dispose();
            // Pooled SQLite connections can keep the database files open, so the pools are cleared
            // before the folder is deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }
    }
}
