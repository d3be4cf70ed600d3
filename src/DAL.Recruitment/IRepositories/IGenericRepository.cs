/*
 * Generic CRUD contract where Edit takes the key and the new values; the audit variant adds no
 * members.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IGenericRepository<T> where T : class
    {
        IEnumerable<T> GetAll();
        IQueryable<T> GetAllQueryable();
        T GetById(int id);
        void Add(T entity);
        void Edit(int id, T entity);
        void Remove(T entity);
    }

    public interface IGenericAuditRepository<T> : IGenericRepository<T> where T : class
    {
    }
}
