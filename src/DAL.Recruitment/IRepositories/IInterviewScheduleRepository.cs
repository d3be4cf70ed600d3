/*
 * Declares no members; the unit of work exposes it as InterviewScheduleRepository.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IInterviewScheduleRepository
    {
    }
}
