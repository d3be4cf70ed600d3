namespace DAL.Recruitment.IRepositories
{
    public interface IPersonalInterviewStageRepository<T>
    {
        List<T> GetPersonalInterviewStagesRecJob(int? recruitJobCode);
    }
}
