/*
 * Menu codes for recruitment job screens, numbered one after another from 3100 to 3105.
 */
namespace Models.Recruitment
{
    public enum RecruitmentMenuCodeEnum
    {
        RecruitJob_List = 3100,
        RecruitJob_Details = 3101,
        RecruitJob_Create = 3102,
        RecruitJob_Edit = 3103,
        RecruitJob_Delete = 3104,
        RecruitJob_Details_JobApplyColumns = 3105
    }
}
