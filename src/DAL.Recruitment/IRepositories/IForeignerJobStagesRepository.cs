/*
 * Declares no members; ForeignerJobStages are read through ApplyForJobsRepository instead.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IForeignerJobStagesRepository
    {
    }
}
