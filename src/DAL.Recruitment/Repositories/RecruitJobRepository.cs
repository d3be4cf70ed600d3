/*
 * Reads and writes recruit jobs together with their position, their work site's country, and their
 * education, nationality and position links. GetById builds on GetAllQueryable, and Edit builds on
 * GetById, so the tracked job that Edit changes already has its child collections loaded. Add,
 * Edit and Remove only stage changes for a later save.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobRepository : IRecruitJobRepository<RecruitJob>
    {
        private RecruitmentContext _context;
        public RecruitJobRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public IQueryable<RecruitJob> GetAllQueryable()
        {
            // AsSplitQuery sends the collection includes as separate SQL queries. A single join
            // would repeat each job row once for every education, nationality and position.
            return _context.RecruitJobs
                .Include(p => p.PositionNavigation)
                .Include(p => p.WorkSiteNavigation.CountryNavigation)
                .Include(p => p.RecruitJobEducations).ThenInclude(p => p.EducationNavigation)
                .Include(p => p.RecruitJobNationalities).ThenInclude(p => p.NationalityNavigation)
                .Include(p => p.RecruitJobPositions)
                .AsSplitQuery();
        }

        public RecruitJob GetById(int id)
        {
            // Returns null when no job has the given code.
            return GetAllQueryable().FirstOrDefault(p => p.RecruitJobCode == id);
        }

        public void Add(RecruitJob entity)
        {
            _context.RecruitJobs.Add(entity);
        }

        public void Edit(int id, RecruitJob entity)
        {
            // Loads the tracked job with all its included collections. An unknown id gives null,
            // and the Entry call below then throws.
            var _entity = GetById(id);
            // The incoming entity gets the id from the argument, so copying scalar values leaves
            // the tracked key unchanged.
            entity.RecruitJobCode = id;
            _context.Entry(_entity).CurrentValues.SetValues(entity);
            // Audit is created when it is missing so that its fields can be set. Only ModifiedBy
            // and ModificationDate are copied, and both become null when the incoming entity has
            // no Audit.
            _entity.Audit ??= new();
            _entity.Audit.ModifiedBy = entity.Audit?.ModifiedBy;
            _entity.Audit.ModificationDate = entity.Audit?.ModificationDate;
            // Each child collection is emptied and refilled from the incoming entity, instead of
            // being matched item by item.
            _entity.RecruitJobEducations.Clear();
            _entity.RecruitJobEducations.AddRange(entity.RecruitJobEducations);
            _entity.RecruitJobNationalities.Clear();
            _entity.RecruitJobNationalities.AddRange(entity.RecruitJobNationalities);
            _entity.RecruitJobPositions.Clear();
            _entity.RecruitJobPositions.AddRange(entity.RecruitJobPositions);
        }

        public void Remove(RecruitJob entity)
        {
            _context.RecruitJobs.Remove(entity);
        }

        public string GetJobName(int recruitJobCode)
        {
            // A job's name is its position's name, in Arabic or English according to the request
            // language. The result is null when no job has the code.
            return _context.RecruitJobs.Where(p => p.RecruitJobCode == recruitJobCode)
                .Select(p => HeaderDataProperties.IsArabicLanguage ? p.PositionNavigation.Arabic_Name : p.PositionNavigation.Name).FirstOrDefault();
        }
    }
}
