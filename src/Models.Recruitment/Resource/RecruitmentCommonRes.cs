/*
 * Fixed English messages for recruitment: missing data and a company domain that is still in use.
 */
namespace Models.Recruitment.Resource
{
    public static class RecruitmentCommonRes
    {
        public static string NotExistdata => "The requested data does not exist";
        public static string MsgCompanyDomainRelatedToJobs => "The company domain cannot be removed: a candidate's experience uses it";
    }
}
