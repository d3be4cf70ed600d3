/*
 * Declares no members; the unit of work types it over TermAndCondition.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface ITermAndConditionRepository<T>
    {
    }
}
