/*
 * Loads the users matching a list of user codes.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface ISecurityUserRepository<T>
    {
        List<T> GetUsersByIds(List<int> ids);
    }
}
