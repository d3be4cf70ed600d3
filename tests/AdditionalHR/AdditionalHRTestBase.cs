/*
 * Gives each test object its own DI scope from the app factory, and resolves the AdditionalHR
 * context and the services under test from that one scope.
 */
using DAL.AdditionalHR.ApplicationContext;
using Microsoft.Extensions.DependencyInjection;

namespace Tests.AdditionalHR;

public abstract class AdditionalHRTestBase : ProgramTest
{
    private readonly IServiceProvider _scope;
    protected readonly AdditionalHRContext Context;

    protected AdditionalHRTestBase()
    {
        _scope = Factory.Services.CreateScope().ServiceProvider;
        Context = Service<AdditionalHRContext>();
    }

    protected T Service<T>() => _scope.GetRequiredService<T>();

    protected void Seed(params object[] rows)
    {
        Context.AddRange(rows);
        Context.SaveChanges();
        // Clearing the tracker makes later reads load rows from the database rather than reuse the
        // seeded instances.
        Context.ChangeTracker.Clear();
    }
}
