/*
 * Reads stage-attempt rows for result entry, plus the detail rows and files of one attempt, and
 * saves a stage result together with its files in one call.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using Models.Recruitment;

namespace DAL.Recruitment.IRepositories
{
    public interface ICandidateApplyingStagesRepository
    {
        IQueryable<CandidateApplyingStagesModel> GetCandidatesForInterviewResult(CandidateApplyingStagesSearchDto search);
        JobApplyingStageDetail GetJobApplyingStageById(int jobApplyingStageCode);
        List<JobApplyingStageDetail> GetJobApplyingStageLst(int jobApplyingStageCode);
        List<JobApplyingStageFiles> GetJobApplyingStageFiles(int jobApplyingStageCode);
        void SaveInterviewResult(JobApplyingStageDetail entity, List<JobApplyingStageFiles> files);
    }
}
