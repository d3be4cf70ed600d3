namespace DAL.Recruitment.IRepositories
{
    public interface IForeignerUsersRepository<T>
    {
        IQueryable<T> GetAllQueryable();
    }
}
