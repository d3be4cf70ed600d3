/*
 * Builds one notification from an email template and queues it for a list of recipient users
 * through the unit-of-work repository. The creation time comes from GetClientDateTime. Nothing
 * here calls Commit, so the notification is saved only when the caller commits the unit of work.
 */
using DAL.AdditionalHR.Entities;
using DAL.AdditionalHR.UnitOfWork;
using System;
using System.Collections.Generic;


namespace BLL.AdditionalHR.AppService
{
    public class CommonFunctionsService
    {
        private readonly IUnitOfWork _unitOfWork;

        protected void SendNotificationToUsers(string notificationUrl, int userCode, int entityCode, EmailTemplate emailTemplate, List<int> users)
        {

            // A null or empty recipient list returns before anything is built, so no notification
            // row is created.
            if (users == null || users.Count == 0)
            {
                return;
            }

            var notification = new Notification
            {
                NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                EntityCode = entityCode,
                Subject = emailTemplate.Subject,
                Body = emailTemplate.Body,
                CreatedBy = userCode,
                CreationDate = GetClientDateTime(DateTime.UtcNow),
                NotificationUrl = notificationUrl,
            };
            // Each user becomes one unread NotificationUser under the same notification, and a
            // code listed twice gives two entries.
            foreach (var user in users)
            {
                notification.NotificationUsers.Add(new NotificationUser { UserCode = user, IsReaded = false });
            }
            _unitOfWork.Repository<Notification>().Add(notification);
        }
        protected DateTime GetClientDateTime(DateTime dateTime)
        {
            // Converts to the host machine's local time zone (TimeZoneInfo.Local), not to any
            // per-client zone.
            return TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.Local);
        }

        public CommonFunctionsService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
