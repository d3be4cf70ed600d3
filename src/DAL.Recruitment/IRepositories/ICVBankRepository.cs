/*
 * Declares no members; the unit of work types it over RecruitEmployee.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface ICVBankRepository<T>
    {
    }
}
