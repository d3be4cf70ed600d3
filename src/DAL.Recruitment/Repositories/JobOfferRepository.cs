/*
 * Manages job offers and their detail lines for a recruit job and foreign user pair, on a
 * RecruitmentContext that the repository receives and disposes. Lookups filter by the
 * RecruitJobCode and ForeignerUserCode pair or by JobOfferCode, eager-loading details and the user
 * where needed. Writes are staged on the context for the caller to save, except in EditNew, which
 * deletes the old detail rows in the database at once through ExecuteDeleteAsync. Adding an offer
 * also flags the matching application as having offers, so both changes go out in the same
 * SaveChanges.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using SharedKernel.Global.Helper;
using System.Collections.Generic;
using System.Linq;
using System;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.Transactions;

namespace DAL.Recruitment.Repositories
{
    public class JobOfferRepository : IJobOfferRepository<JobOffer>
    {
        private RecruitmentContext _context;
        public JobOfferRepository(RecruitmentContext context)
        {
             _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }

        public List<JobOffer> GetJobOffer(int recruitJobCode, int foreignerUserCode)
        {
            return _context.JobOffers.Include(p => p.JobOfferDetails).Where(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode).ToList();
           

        }
        public JobOffer GetOfferDetailsById(int jobOfferCode)
        {
            return _context.JobOffers.Include(p => p.JobOfferDetails).Include(p=>p.ForeignerUserNavigation).FirstOrDefault(p => p.JobOfferCode == jobOfferCode);
        }

        public JobOffer GetOfferByIdAsNoTracking(int jobOfferCode)
        {
            // AsNoTracking returns an untracked object, so changes made to it are not picked up by
            // this context's change tracking.
            return _context.JobOffers.Include(p => p.JobOfferDetails).Include(p => p.ForeignerUserNavigation).AsNoTracking().FirstOrDefault(p => p.JobOfferCode == jobOfferCode);
        }

        public List<RecruitJobOfferParameter> GetJobOfferParameters(int recruitJobCode)
        {
            return _context.RecruitJobOfferParameters.Include(p => p.JobOfferParameterNavigation).Where(p => p.RecruitJobCode == recruitJobCode).ToList();
        }


        /// <summary>
        /// Returns 1 when the pair has no offer. Otherwise it returns the highest SerialNumber plus
        /// one, so existing serials 1 and 3 give 4. If every stored SerialNumber is null, the
        /// nullable Max yields null, ?? turns it into 0, and the result is 1.
        /// </summary>
        public int GetMaxSerialNumber(int foreignerUserCode, int recruitJobCode)
        {
            if (!_context.JobOffers.Any(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode))
                return 1;
           return (_context.JobOffers.Where(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode).Max(x => x.SerialNumber) ?? 0) + 1;

        }

        public int GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode)
        {
            // Max over an empty sequence of non-nullable int throws, so at least one offer must
            // exist for the pair.
            return _context.JobOffers.Where(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode).Select(p => p.JobOfferCode).Max();



        }
        public void Add(JobOffer entity)
        {
            // SingleOrDefault throws if more than one application matches the pair. When none
            // matches, the offer is still added and no flag is set.
            var applyForJob = _context.ApplyForJobs.SingleOrDefault(p=>p.RecruitJobCode== entity.RecruitJobCode&& p.ForeignerUserCode== entity.ForeignerUserCode);
            if (applyForJob != null)
            {
                applyForJob.HaveOffers = true;
                _context.Entry(applyForJob).State = EntityState.Modified;
            }
            _context.JobOffers.Add(entity);

        }




        public void Edit(JobOffer entity)
        {
            var _entity = _context.JobOffers
                                 .Include(p => p.JobOfferDetails)
                                 .SingleOrDefault(p => p.JobOfferCode == entity.JobOfferCode);
            // SetValues copies the incoming scalar values onto the tracked row. The old detail
            // lines are then marked Deleted and the incoming ones added to the collection, and
            // DetectChanges picks up those additions as inserts.
            _context.Entry(_entity).CurrentValues.SetValues(entity);
            _context.JobOfferDetails.RemoveRange(_entity.JobOfferDetails);

            _entity.JobOfferDetails.AddRange(entity.JobOfferDetails);
            _context.ChangeTracker.DetectChanges();

        }
        public async Task EditNew(JobOffer entity)
        {

            // SingleAsync throws when no offer has this code, where Edit's SingleOrDefault would
            // return null.
            var _entity = await  _context.JobOffers
                                .Include(p => p.JobOfferDetails)
                                .SingleAsync(x => x.JobOfferCode == entity.JobOfferCode);
                  
            _context.Entry(_entity).CurrentValues.SetValues(entity);

            // ExecuteDeleteAsync issues the DELETE immediately, outside SaveChanges, so the old
            // details are gone even if the later save never happens.
            await _context.JobOfferDetails.Where(d => d.JobOfferCode == _entity.JobOfferCode).ExecuteDeleteAsync();
            foreach (var item in entity.JobOfferDetails)
            {
                // Resetting the key to its default and re-pointing the foreign key makes each line
                // count as a new row tied to this offer, not one of the rows just deleted.
                item.JobOfferDetailCode = 0;
                item.JobOfferCode = _entity.JobOfferCode;
            }

            await _context.JobOfferDetails.AddRangeAsync(entity.JobOfferDetails);
        }
        public void UpdateJobOfferSendEmail(JobOffer entity)
        {
            // Find returns the tracked instance if one is loaded and otherwise queries by key.
            // SendEmail is always set, but content and subject are overwritten only when the
            // incoming text is not blank, so a null or whitespace value keeps the stored one.
            var _entity = _context.JobOffers.Find(entity.JobOfferCode);

            _entity.SendEmail = true;
            _context.Entry(_entity).Property(p => p.SendEmail).IsModified = true;
            if (!string.IsNullOrWhiteSpace(entity.EmailContent))
            {
                _entity.EmailContent = entity.EmailContent;
                _context.Entry(_entity).Property(p => p.EmailContent).IsModified = true;

            }
            if (!string.IsNullOrWhiteSpace(entity.EmailSubject))
            {
                _entity.EmailSubject = entity.EmailSubject;
                _context.Entry(_entity).Property(p => p.EmailSubject).IsModified = true;

            }
        }


        public void JobOfferChangeStatus(JobOffer entity)
        {
            // Only OfferStatus is flagged as modified, so the save updates that column alone.
            var _entity = _context.JobOffers.Find(entity.JobOfferCode);

            _entity.OfferStatus = entity.OfferStatus;

            _context.Entry(_entity).Property(p => p.OfferStatus).IsModified = true;

        }

        public int GetEmployeeCodeCodeByForeignerUserCode(int id)
        {
            // FirstOrDefault on an int projection returns 0 when the user has no employee row.
            return _context.RecruitEmployees.Where(p => p.ForeignerUserCode == id).Select(p => p.RecruitEmployeeCode).FirstOrDefault();
        }
    }
}
