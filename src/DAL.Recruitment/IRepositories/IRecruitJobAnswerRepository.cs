/*
 * Declares no members; the unit of work types it over RecruitJobAnswer.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobAnswerRepository<T>
    {
    }
}
