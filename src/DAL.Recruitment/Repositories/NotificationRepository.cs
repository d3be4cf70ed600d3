/*
 * Stores notifications through a RecruitmentContext that it receives and disposes. Unlike the
 * other repositories, Add saves right away, so every pending change on that shared context is
 * written along with the notification.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using System;

namespace DAL.Recruitment.Repositories
{
    public class NotificationRepository : INotificationRepository<Notification>
    {
        /// <summary>
        /// Nulled after disposal, so repeated Dispose calls return early.
        /// </summary>
        private RecruitmentContext _context;
        public int OperationResult { get; set; }
        public NotificationRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public void Add(Notification entity)
        {
            _context.Add(entity);
            _context.SaveChanges();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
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

        public void Edit(Notification entity)
        {
            throw new NotImplementedException();
        }

        public void Remove(Notification entity)
        {
            throw new NotImplementedException();
        }
    }
}
