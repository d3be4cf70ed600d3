/*
 * Declares no members; the unit of work still exposes it as CommonRepo.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface ICommonRepo
    {
    }
}
