using Microsoft.EntityFrameworkCore;

namespace DAL.PMS.Repositories
{
    public interface IRepo<T> where T : class
    {
        IQueryable<T> GetAllQueryable();
        T GetById(object id);
        void Add(T entity);
        void AddRange(IEnumerable<T> entities);
        void Edit(T entity);
        void Edit(object id, T entity);
    }

    public class Repo<T> : IRepo<T> where T : class
    {
        protected readonly PMSContext _context;

        public Repo(PMSContext context)
        {
            _context = context;
        }

        public IQueryable<T> GetAllQueryable() => _context.Set<T>();

        public T GetById(object id) => _context.Set<T>().Find(id);

        public void Add(T entity) => _context.Add(entity);

        public void AddRange(IEnumerable<T> entities) => _context.AddRange(entities);

        public void Edit(T entity) => _context.Update(entity);

        public void Edit(object id, T entity) => _context.Entry(GetById(id)).CurrentValues.SetValues(entity);
    }
}
