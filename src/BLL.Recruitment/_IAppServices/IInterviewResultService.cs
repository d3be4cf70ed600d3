/*
 * Contract for interview results. It combines company domain CRUD and search with candidate stage
 * listing, stage details and files, invitation and interview data, result saving and attachment
 * removal. It inherits settable `LogData`.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using SharedKernel.Global.Dto;

namespace BLL.Recruitment._IAppServices
{
    public interface IInterviewResultService : ILogData
    {
        IList<CompanyDomainDto> GetAll();
        PagingResult<CompanyDomainDto> GetAllSearch(QuickSearchDto search);
        CompanyDomainDto GetById(int id);
        int Remove(int id);
        int Save(CompanyDomainDto model, int id = 0);
        bool IsCompanyDomainExistinJobs(int id);
        PagingResult<CandidateApplyingStagesDto> GetCandidatesForInterviewResult(CandidateApplyingStagesSearch search);
        JobApplyingStageDetailDto GetJobApplyingStageById(int jobApplyingStageCode);
        List<JobApplyingStageFilesDto> GetJobApplyingStageFiles(int jobApplyingStageCode);
        InvitationResultDataDto GetInvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode, int actionBy);
        InterviewDetailslDto GetInterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode);
        void SaveInterviewResult(JobApplyingStageDetailDto model);
        /// <summary>
        /// Asynchronous; it takes the stage detail entity itself rather than a code.
        /// </summary>
        Task RemoveAttachment(DAL.Recruitment.Entities.JobApplyingStageDetail entity);
    }
}
