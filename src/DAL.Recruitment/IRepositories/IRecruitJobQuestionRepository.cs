/*
 * Declares no members; the unit of work types it over RecruitJobQuestion.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobQuestionRepository<T>
    {
    }
}
