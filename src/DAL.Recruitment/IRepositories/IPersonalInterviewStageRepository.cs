/*
 * Stage lookups: a job's stages for an optional job code, one stage, its name, and evaluation
 * links filtered by optional parameter and stage.
 */
using DAL.Recruitment.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface IPersonalInterviewStageRepository<T>
    {
        List<T> GetPersonalInterviewStagesRecJob(int? recruitJobCode);
        T GetById(int id);
        string GetPersonalInterviewStageName(int personalInterviewStageCode);
        List<EvaluationInterviewStage> GetEvaluationInterviewStage(int? evaluationParameterCode, int? personalInterviewStageCode);
    }
}
