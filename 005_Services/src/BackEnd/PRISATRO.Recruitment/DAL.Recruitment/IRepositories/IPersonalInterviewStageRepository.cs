namespace DAL.Recruitment.IRepositories
{
    public interface IPersonalInterviewStageRepository<T>
    {
    }
}
