/*
 * Base for HTTP tests of the recruitment job API: each test gets a client from the app factory,
 * aimed at api/RecruitJob/ and sending UserCode 5, after shared reference data is written straight
 * to the database. Get and Post wrap the JSON calls, and NewJob posts a full job and returns its
 * code.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using Models.Recruitment;
using SharedKernel.Global.Entities;
using System.Net.Http.Json;

namespace Tests.Api
{
    public abstract class ApiTest : ProgramTest
    {
        protected readonly HttpClient Client;

        protected ApiTest()
        {
            Client = Factory.CreateClient();
            // The trailing slash makes relative paths such as "9" resolve under RecruitJob instead
            // of replacing it.
            Client.BaseAddress = new Uri(Client.BaseAddress, "api/RecruitJob/");
            Client.DefaultRequestHeaders.Add("UserCode", "5");
            // The tests expect these rows to get codes in the listed order within each table, such
            // as Nurse as position 2 and Lina as foreigner user 2.
            Seed(new Position { Name = "Accountant" }, new Position { Name = "Nurse", Arabic_Name = "ممرض" },
                new WorkSite { CountryNavigation = new Country { Name = "Jordan" } }, new Education { Name = "Bachelor" }, new Education { Name = "Master" },
                new Nationality { Name = "Jordanian" }, new Nationality { Name = "Syrian" }, new DocumentsTypes { Name = "Passport" }, new DocumentsTypes { Name = "CV" },
                new PersonalInterviewStages { Name = "HR" }, new PersonalInterviewStages { Name = "Technical" },
                new ForeignerUser { Name = "Omar", Email = "omar@example.com", RecruitEmployees = { new() { Mobile = "0790" } } }, new ForeignerUser { Name = "Lina" },
                new SecurityUser { SecurityUserCode = 5, Name = "Sara" }, new SystemMenu { SystemMenuCode = 3102, Name = "Create job" });
        }

        protected static void Seed(params object[] rows)
        {
            // Each call saves through its own context, which is then disposed, so nothing stays
            // tracked between calls.
            using var context = new RecruitmentContext();
            context.AddRange(rows);
            context.SaveChanges();
        }

        protected async Task<int> NewJob(int positionCode = 2, string description = "Ward nurse")
        {
            // Only job position 1 is enabled, and later reads report it as the job's sole position
            // code.
            var job = new RecruitJobDto { PositionCode = positionCode, WorkSiteCode = 1, JobDescription = description, RecruitJobEducations = { new() { EducationCode = 1 }, new() { EducationCode = 2 } },
                RecruitJobNationalities = { new() { NationalityCode = 1 }, new() { NationalityCode = 2 } }, RecruitJobPositions = { new() { PositionCode = 1, IsEnabled = true }, new() { PositionCode = 2 } } };
            return (await Post<RecruitJobDto>("", job)).RecruitJobCode;
        }

        protected Task<T> Get<T>(string url) => Client.GetFromJsonAsync<T>(url);

        /// <summary>
        /// The status code is not checked; the body is read as T whatever the response.
        /// </summary>
        protected async Task<T> Post<T>(string url, object body) => await (await Client.PostAsJsonAsync(url, body)).Content.ReadFromJsonAsync<T>();
    }
}
