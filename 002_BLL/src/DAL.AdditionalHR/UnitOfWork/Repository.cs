using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.AdditionalHR.UnitOfWork
{
    public interface IRepository<T> : IGenericRepository<T> where T : class
    {
        void RemoveRange(IEnumerable<T> entities);
    }

    public class Repository<T>(DbContext context) : IRepository<T> where T : class
    {
        private readonly DbSet<T> _set = context.Set<T>();

        public IEnumerable<T> GetAll() => _set.ToList();
        public IQueryable<T> GetAllQueryable() => _set;
        public T GetById(int id) => _set.Find(id);
        public void Add(T entity) => _set.Add(entity);
        public void Edit(int id, T entity) => context.Entry(_set.Find(id)).CurrentValues.SetValues(entity);
        public void Remove(T entity) => _set.Remove(entity);
        public void RemoveRange(IEnumerable<T> entities) => _set.RemoveRange(entities);
    }
}
