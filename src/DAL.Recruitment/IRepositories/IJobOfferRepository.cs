/*
 * Offer repository: details by code, highest serial per user and job, synchronous and
 * Task-returning edits, and email and status updates.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IJobOfferRepository<T>
    {
        T GetOfferDetailsById(int jobOfferCode);
        int GetMaxSerialNumber(int foreignerUserCode, int recruitJobCode);
        void Add(T entity);
        void Edit(T entity);
        Task EditNew(T entity);
        void UpdateJobOfferSendEmail(T entity);
        void JobOfferChangeStatus(T entity);
        int GetEmployeeCodeCodeByForeignerUserCode(int id);
    }
}
