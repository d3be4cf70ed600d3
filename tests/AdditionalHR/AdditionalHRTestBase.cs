using AutoMapper;
using BLL.AdditionalHR;
using DAL.AdditionalHR.ApplicationContext;
using DAL.AdditionalHR.UnitOfWork;
using Microsoft.Data.Sqlite;

namespace Tests.AdditionalHR;

public abstract class AdditionalHRTestBase : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    protected readonly AdditionalHRContext Context;
    protected readonly IUnitOfWork UnitOfWork;
    protected readonly IMapper Mapper = new MapperConfiguration(c => c.AddProfile<AutoMapping>()).CreateMapper();

    protected AdditionalHRTestBase()
    {
        AppConfiguration.BranchConnectionString = $"Data Source={Path.Combine(_dir, "hr.db")}";
        Context = new AdditionalHRContext(AppConfiguration.BranchConnectionString);
        Context.Database.EnsureCreated();
        UnitOfWork = new DAL.AdditionalHR.UnitOfWork.UnitOfWork(Context);
    }

    protected void Seed(params object[] rows)
    {
        Context.AddRange(rows);
        Context.SaveChanges();
        Context.ChangeTracker.Clear();
    }

    public void Dispose()
    {
        Context.Dispose();
        SqliteConnection.ClearAllPools();
        Directory.Delete(_dir, true);
    }
}
