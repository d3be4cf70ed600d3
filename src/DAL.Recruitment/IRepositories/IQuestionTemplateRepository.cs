/*
 * Declares no members; the unit of work types it over QuestionTemplate.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IQuestionTemplateRepository<T>
    {
    }
}
