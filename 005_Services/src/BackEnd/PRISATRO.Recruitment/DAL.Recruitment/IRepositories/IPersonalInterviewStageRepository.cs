using DAL.Recruitment.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface IPersonalInterviewStageRepository<T>
    {
        T GetById(int id);
        string GetPersonalInterviewStageName(int personalInterviewStageCode);
        List<EvaluationInterviewStage> GetEvaluationInterviewStage(int? evaluationParameterCode, int? personalInterviewStageCode);
    }
}
