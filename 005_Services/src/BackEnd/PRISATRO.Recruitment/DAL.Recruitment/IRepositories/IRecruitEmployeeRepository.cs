namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitEmployeeRepository<T>
    {
    }
}
