/*
 * Declares no members; exposed through the unit of work as RecDashboardRepository.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IRecDashboardRepository
    {
    }
}
