namespace Models.Recruitment.Resource
{
    public static class RecruitmentCommonRes
    {
        public static string NotExistdata => "The requested data does not exist";
    }
}
