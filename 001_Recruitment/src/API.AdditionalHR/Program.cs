using BLL.Recruitment._IAppServices;
using BLL.Recruitment.AppServices;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DALTATO.Integration;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddDbContext<RecruitmentContext>(options => options.UseSqlite(ConnectionManager.BranchConnectionString));
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
builder.Services.AddAutoMapper(config => config.AddProfile<BLL.Recruitment.AutoMapping>());
builder.Services.AddScoped<IRecruitJobService, RecruitJobService>();
builder.Services.AddSingleton<IIntegrationManagerForCore, IntegrationManagerForCore>();
builder.Services.AddControllers();

var app = builder.Build();
ConnectionManager.BranchConnectionString = app.Configuration.GetConnectionString("Branch");
ConnectionManager.BranchLogConnectionString = app.Configuration.GetConnectionString("BranchLog");
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<RecruitmentContext>().Database.Migrate();
app.MapControllers();
app.Run();

public partial class Program
{
}
