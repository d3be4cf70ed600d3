namespace DAL.Recruitment.IRepositories
{
    public interface IForeignerUsersRepository<T>
    {
        T GetForeignerById(int id);
        List<T> GetEmailForeignerUser(List<int> ids);
    }
}
