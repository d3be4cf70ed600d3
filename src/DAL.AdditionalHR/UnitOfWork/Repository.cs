/*
 * Extends the shared generic repository with bulk removal over the same DbContext.
 */
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DAL.AdditionalHR.UnitOfWork
{
    public interface IRepository<T> : IGenericRepository<T> where T : class
    {
        void RemoveRange(IEnumerable<T> entities);
    }

    public class Repository<T>(DbContext context) : GenericRepository<T>(context), IRepository<T> where T : class
    {
        /// <summary>
        /// Only marks the entities Deleted in the change tracker; the rows go away when the unit of
        /// work commits.
        /// </summary>
        public void RemoveRange(IEnumerable<T> entities) => _context.Set<T>().RemoveRange(entities);
    }
}
