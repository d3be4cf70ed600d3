/*
 * Only adds a notification; no reads are declared.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface INotificationRepository<T>
    {
        void Add(T entity);
    }
}
