/*
 * Contract for recruitment job operations used by the API. It covers job CRUD and paged search,
 * applications and their submission status, online publishing and display columns, document types,
 * positions, job detail strings and foreigner users with their job stages. It inherits settable
 * `LogData`, which must be set before write calls.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IRecruitJobService : ILogData
    {
        IList<RecruitJobDto> GetAll();
        RecruitJobDto GetById(int id);
        /// <summary>
        /// `id` 0 inserts; any other id edits an existing job.
        /// </summary>
        int Save(RecruitJobDto model, int id = 0);
        int Remove(int id);
        PagingResult<RecruitJobDto> GetRecruitJobDetial(RecruitJobSearch search);
        List<PersonalInterviewStageDto> GetPersonalInterviewStagesRecJob(int? recruitJobCode);
        List<ApplyForJobDto> GetApplyForJobListByRecruitJobCode(int recruitJobCode);
        int PublishOnline(int recruitJobCode);
        string GetRecruitJobPositionName(int recruitJobCode);
        List<RecruitJobOnlineColumnDto> GetRecruitJobOnlineColumns(int recruitJobCode);
        /// <summary>
        /// Replaces the display columns of each job code present in the list.
        /// </summary>
        int SaveFieldsDisplayOnline(List<RecruitJobOnlineColumnDto> lstRecruitJobOnlineColumn);
        List<RecruitJobDto> GetOnlineJobs();
        List<ForeignerUserDto> GetForeignerUser();
        ForeignerUserDto GetForeignerUserByCode(int foreignerUserId);
        List<ForeignerUserDto> GetForeignerUserByRecruitJobCode(int recruitJobCode);
        List<ForeignerJobStageDto> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode);
        ForeignerUserDetailsDto GetForeignerUserAndDetailsById(int foreignerUserId);
        bool IsRecJobSubmitedInApplyForJob(int recruitJobCode);
        ApplyForJobDto GetApplyForJobById(int applyJobCode);
        List<int> GetRecruitJobPositionCodeList(int recruitJobCode);
        string GetRecruitJobCountry(int recruitJobCode);
        string GetRecruitJobEducations(int recruitJobCode);
        string GetRecruitJobNationalities(int recruitJobCode);
        RecruitJobDetailsDto GetJobDetails(int id);
        List<JobDocumentsTypesDto> GetRecruitJobDocumentTypes(int recruitJobCode);
        /// <summary>
        /// Replaces the job's document types with the selected ids.
        /// </summary>
        int SaveJobDocumentTypes(int recruitJobCode, List<int> selectedIds);
    }
}
