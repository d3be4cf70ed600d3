/*
 * Provides basic reads and staged writes for any entity type over a DbContext. The audit variant
 * only narrows the context type to the recruitment context. Add, Edit and Remove only change the
 * tracker, and nothing is written until the caller saves.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.Recruitment.Repositories
{
    public class GenericRepository<T> : IGenericRepository<T> where T : class
    {
        protected readonly DbContext _context;
        public GenericRepository(DbContext context)
        {
            _context = context;
        }

        public IEnumerable<T> GetAll() => _context.Set<T>().ToList();

        public IQueryable<T> GetAllQueryable() => _context.Set<T>();

        public T GetById(int id) => _context.Set<T>().Find(id);

        public void Add(T entity) => _context.Set<T>().Add(entity);

        /// <summary>
        /// Loads the stored row by key, then copies the incoming entity's scalar values onto it;
        /// navigation collections are left untouched. An unknown id passes null to Entry, which
        /// throws.
        /// </summary>
        public void Edit(int id, T entity) => _context.Entry(GetById(id)).CurrentValues.SetValues(entity);

        public void Remove(T entity) => _context.Set<T>().Remove(entity);
    }

    public class GenericAuditRepository<T> : GenericRepository<T>, IGenericAuditRepository<T> where T : class
    {
        public GenericAuditRepository(RecruitmentContext context) : base(context)
        {
        }
    }
}
