namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobRepository<T>
    {
    }
}
