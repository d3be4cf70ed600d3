namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobRepository<T>
    {
        T GetById(int id);
        string GetJobName(int recruitJobCode);
    }
}
