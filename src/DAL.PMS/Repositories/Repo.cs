/*
 * PMS repository base that adds bulk add and update to the shared generic repository and is bound
 * to PMSContext.
 */
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Repositories;

namespace DAL.PMS.Repositories
{
    public interface IRepo<T> : IGenericRepository<T> where T : class
    {
        void AddRange(IEnumerable<T> entities);
        void Edit(T entity);
    }

    public class Repo<T> : GenericRepository<T>, IRepo<T> where T : class
    {
        public Repo(PMSContext context) : base(context)
        {
        }

        public void AddRange(IEnumerable<T> entities) => _context.AddRange(entities);

        /// <summary>
        /// Update marks the entity Modified (or Added when its generated key is unset); nothing is
        /// written until Commit.
        /// </summary>
        public void Edit(T entity) => _context.Update(entity);
    }
}
