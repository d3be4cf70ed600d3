/*
 * Process-wide connection strings; RecruitmentContext falls back to the branch one when
 * unconfigured.
 */
namespace DAL.Recruitment.ApplicationContext
{
    public static class ConnectionManager
    {
        public static string BranchConnectionString { get; set; }
        public static string BranchLogConnectionString { get; set; }
    }
}
