/*
 * Job repository with CRUD like IGenericRepository, plus a lookup of a job's name by code.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobRepository<T>
    {
        IQueryable<T> GetAllQueryable();
        T GetById(int id);
        void Add(T entity);
        void Edit(int id, T entity);
        void Remove(T entity);
        string GetJobName(int recruitJobCode);
    }
}
