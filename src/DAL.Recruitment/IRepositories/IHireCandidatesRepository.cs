/*
 * Declares no members; reached through the unit of work as HireCandidatesRepository.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IHireCandidatesRepository
    {
    }
}
