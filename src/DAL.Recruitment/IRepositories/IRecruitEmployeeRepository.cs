/*
 * Reads employee experience rows as a query, and a candidate's name by user code.
 */
using DAL.Recruitment.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitEmployeeRepository<T>
    {
        IQueryable<RecruitEmployeeExperiance> GetRecruitEmployeeExperiances();
        string GetCandidateName(int foreignerUserCode);
    }
}
