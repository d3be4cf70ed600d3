/*
 * Stage-attempt repository: candidates for invitation or result entry, lookup by id, the job's
 * general type, add, remove and a sent-to-manager update.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IJobApplyingStagesRepository<T>
    {
        IEnumerable<T> GetCandidatesForInvitation();
        IQueryable<T> GetCandidatesForInterviewResultQueryable();
        IQueryable<T> GetAllQueryable();
        T GetJobApplyingStages(int id);
        byte? GetGeneralTypeForRecJob(int JobApplyingStageCode);
        void Add(T jobApplying);
        void Remove(T entity);
        void UpdateSendToManger(int id);
    }
}
