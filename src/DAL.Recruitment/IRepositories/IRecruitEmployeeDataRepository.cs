/*
 * Declares no members; exposed as RecruitEmployeeDataRepository on the unit of work.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitEmployeeDataRepository
    {
    }
}
