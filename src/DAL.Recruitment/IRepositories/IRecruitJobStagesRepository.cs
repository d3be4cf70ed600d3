/*
 * Declares no members; the unit of work types it over RecruitJobStages.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobStagesRepository<T>
    {
    }
}
