namespace DAL.Recruitment.IRepositories
{
    public interface IApplyForJobsRepository<T>
    {
        IQueryable<T> GetAllQueryable();
    }
}
