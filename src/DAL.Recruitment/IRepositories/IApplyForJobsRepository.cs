/*
 * Reads job applications, one application for a job and user pair, and that pair's stage plan.
 */
using DAL.Recruitment.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface IApplyForJobsRepository<T>
    {
        IQueryable<T> GetAllQueryable();
        T GetByAppliedJob(int recruitJobCode, int foreignerUserCode);
        List<ForeignerJobStages> GetForeignerJobStages(int recruitJobCode, int foreignerUserCode);
    }
}
