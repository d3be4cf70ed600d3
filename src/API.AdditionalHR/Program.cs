/*
 * Builds the AdditionalHR web API host. It registers three database contexts (Recruitment,
 * AdditionalHR and PMS), each with its own unit of work, along with the three AutoMapper profiles
 * and the application services. After `Build` it copies connection strings, folder paths, the URL
 * key and mail settings from configuration into static holders, prepares each database and then
 * maps the controllers. The order of these steps matters: the Recruitment and AdditionalHR
 * contexts read their connection strings from those statics only when a scope resolves them. So
 * the static assignments must run after `Build` and before any scope is created.
 */
using BLL.Recruitment._IAppServices;
using BLL.Recruitment.AppServices;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DALTATO.Integration;
using Microsoft.EntityFrameworkCore;
using BLL.AdditionalHR.AppService.Orientations;
using BLL.AdditionalHR.AppService.Survey;
using BLL.AdditionalHR.IAppSerivce.Orientations;
using BLL.AdditionalHR.IAppSerivce.Survey;
using BLL.PMS.AppServices.PerformanceSystem;
using BLL.PMS._IAppServices.PerformanceSystem;
using DAL.AdditionalHR.ApplicationContext;

var builder = WebApplication.CreateBuilder(args);
// The options lambda reads `ConnectionManager.BranchConnectionString` when a context's options are
// built, not at registration. It therefore picks up the value assigned from the "Branch"
// connection string after `Build`.
builder.Services.AddDbContext<RecruitmentContext>(options => options.UseSqlite(ConnectionManager.BranchConnectionString));
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
// The factory lambda runs on each scoped resolution, so it reads the static AdditionalHR
// connection string set later from the "AdditionalHR" configuration entry.
builder.Services.AddScoped(_ => new AdditionalHRContext(DAL.AdditionalHR.ApplicationContext.AppConfiguration.BranchConnectionString));
builder.Services.AddScoped<DAL.AdditionalHR.UnitOfWork.IUnitOfWork, DAL.AdditionalHR.UnitOfWork.UnitOfWork>();
// The PMS context takes its "PMS" connection string straight from `IConfiguration`, so unlike the
// other two contexts it does not depend on a static being assigned first.
builder.Services.AddScoped(services => new DAL.PMS.PMSContext(services.GetRequiredService<IConfiguration>().GetConnectionString("PMS")));
builder.Services.AddScoped<DAL.PMS.IUnitOfWork, DAL.PMS.UnitOfWork>();
// All three business layers' profiles go into one mapper configuration, so a source/destination
// pair mapped in more than one profile would clash.
builder.Services.AddAutoMapper(config =>
{
    config.AddProfile<BLL.Recruitment.AutoMapping>();
    config.AddProfile<BLL.AdditionalHR.AutoMapping>();
    config.AddProfile<BLL.PMS.AutoMapping>();
});
builder.Services.AddScoped<IRecruitJobService, RecruitJobService>();
builder.Services.AddScoped<IInterviewResultService, InterviewResultService>();
builder.Services.AddScoped<ISurveyTypeAppService, SurveyTypeAppService>();
builder.Services.AddScoped<ISurveyCategoryAppService, SurveyCategoryAppService>();
builder.Services.AddScoped<IEmployeeSurveyAppService, EmployeeSurveyAppService>();
builder.Services.AddScoped<IOrientationAppService, OrientationAppService>();
builder.Services.AddScoped<IEmployeeOrientationAppService, EmployeeOrientationAppService>();
builder.Services.AddScoped<IAppEmployeeCompetencyEvaluationAppService, AppEmployeeCompetencyEvaluationAppService>();
// Registered as a singleton, so one instance is shared by every request for the life of the
// process.
builder.Services.AddSingleton<IIntegrationManagerForCore, IntegrationManagerForCore>();
builder.Services.AddControllers();

var app = builder.Build();
// These static assignments must precede the scope below, because resolving `RecruitmentContext`
// and `AdditionalHRContext` reads them.
ConnectionManager.BranchConnectionString = app.Configuration.GetConnectionString("Branch");
ConnectionManager.BranchLogConnectionString = app.Configuration.GetConnectionString("BranchLog");
DAL.AdditionalHR.ApplicationContext.AppConfiguration.BranchConnectionString = app.Configuration.GetConnectionString("AdditionalHR");
DAL.Recruitment.ApplicationContext.AppConfiguration.RecruitmentFolderInterviewResult = app.Configuration["Recruitment:RecruitmentFolderInterviewResult"];
DAL.Recruitment.ApplicationContext.AppConfiguration.EmailFilesInterviewResultFolder = app.Configuration["Recruitment:EmailFilesInterviewResultFolder"];
DAL.Recruitment.ApplicationContext.AppConfiguration.EmailFilesRecruitmentUserInterviewFolder = app.Configuration["Recruitment:EmailFilesRecruitmentUserInterviewFolder"];
DAL.Recruitment.ApplicationContext.AppConfiguration.UrlEncryptionKey = app.Configuration["Recruitment:UrlEncryptionKey"];
SharedKernel.BLL.MailExtensions.From = app.Configuration["Mail:From"];
SharedKernel.BLL.MailExtensions.PickupDirectory = app.Configuration["Mail:PickupDirectory"];
// A scope is required because the contexts are registered as scoped. Disposing it disposes them
// before the app starts serving.
using (var scope = app.Services.CreateScope())
{
    // `Migrate` applies pending migrations to the Recruitment database. `EnsureCreated` below only
    // creates a schema when the database does not exist and does not alter an existing one.
    scope.ServiceProvider.GetRequiredService<RecruitmentContext>().Database.Migrate();
    scope.ServiceProvider.GetRequiredService<AdditionalHRContext>().Database.EnsureCreated();
    scope.ServiceProvider.GetRequiredService<DAL.PMS.PMSContext>().Database.EnsureCreated();
}
app.MapControllers();
app.Run();

public partial class Program
{
}
