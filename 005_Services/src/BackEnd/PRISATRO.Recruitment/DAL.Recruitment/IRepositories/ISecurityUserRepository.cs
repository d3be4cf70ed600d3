namespace DAL.Recruitment.IRepositories
{
    public interface ISecurityUserRepository<T>
    {
    }
}
