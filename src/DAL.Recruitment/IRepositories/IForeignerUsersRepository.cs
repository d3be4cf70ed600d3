/*
 * Reads candidate users as a query, by one id, or by an id list.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IForeignerUsersRepository<T>
    {
        IQueryable<T> GetAllQueryable();
        T GetForeignerById(int id);
        List<T> GetEmailForeignerUser(List<int> ids);
    }
}
