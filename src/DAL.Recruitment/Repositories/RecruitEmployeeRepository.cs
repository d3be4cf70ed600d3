/*
 * Exposes recruit employee experience records as a query, and looks up a candidate's display name
 * from the foreign user table.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using SharedKernel.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeRepository : IRecruitEmployeeRepository<RecruitEmployee>
    {
        private RecruitmentContext _context;
        public RecruitEmployeeRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public IQueryable<RecruitEmployeeExperiance> GetRecruitEmployeeExperiances()
        {
            // Nothing is loaded until the caller enumerates the returned query.
            return _context.Set<RecruitEmployeeExperiance>();
        }

        public string GetCandidateName(int foreignerUserCode)
        {
            // The name is read from ForeignerUser, not RecruitEmployee, in Arabic or English
            // according to HeaderDataProperties.IsArabicLanguage. An unknown code gives null.
            return _context.Set<ForeignerUser>().Where(p => p.ForeignerUserCode == foreignerUserCode)
                .Select(p => HeaderDataProperties.IsArabicLanguage ? p.Arabic_Name : p.Name).FirstOrDefault();
        }
    }
}
