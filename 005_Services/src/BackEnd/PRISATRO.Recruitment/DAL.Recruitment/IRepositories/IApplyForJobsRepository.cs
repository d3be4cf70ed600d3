namespace DAL.Recruitment.IRepositories
{
    public interface IApplyForJobsRepository<T>
    {
    }
}
