/*
 * Process-wide settable folder paths and a key for recruitment; each stays null until something
 * assigns it.
 */
namespace DAL.Recruitment.ApplicationContext
{
    public static class AppConfiguration
    {
        public static string RecruitmentFolderInterviewResult { get; set; }
        public static string EmailFilesInterviewResultFolder { get; set; }
        public static string EmailFilesRecruitmentUserInterviewFolder { get; set; }
        public static string UrlEncryptionKey { get; set; }
    }
}
