/*
 * Builds an interview result photo path as the configured folder text plus the stage code padded
 * to seven digits, so 42 gives "0000042", with the file name appended.
 */
using DAL.Recruitment.ApplicationContext;

namespace BLL.Recruitment.Helper
{
    public static class HelperMethods
    {
        public static string GetInterviewResultPhotoFileURL(int jobApplyingStageCode, string fileName)
        {
            return Path.Combine($"{AppConfiguration.RecruitmentFolderInterviewResult}{jobApplyingStageCode:0000000}", fileName);
        }
    }
}
