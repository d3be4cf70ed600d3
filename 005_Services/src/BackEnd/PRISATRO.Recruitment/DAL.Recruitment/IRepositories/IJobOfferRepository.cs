using DAL.Recruitment.Entities;

namespace DAL.Recruitment.IRepositories
{
    public interface IJobOfferRepository<T>
    {
        List<T> GetJobOffer(int recruitJobCode, int foreignerUserCode);
        T GetOfferDetailsById(int jobOfferCode);
        T GetOfferByIdAsNoTracking(int jobOfferCode);
        List<RecruitJobOfferParameter> GetJobOfferParameters(int recruitJobCode);
        int GetMaxSerialNumber(int foreignerUserCode, int recruitJobCode);
        int GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode);
        void Add(T entity);
        void Edit(T entity);
        Task EditNew(T entity);
        void UpdateJobOfferSendEmail(T entity);
        void JobOfferChangeStatus(T entity);
        int GetEmployeeCodeCodeByForeignerUserCode(int id);
    }
}
