/*
 * Shared recruitment helpers over the Recruitment unit of work. They queue a notification
 * addressed to several users, convert UTC to server local time, and produce an encrypted, URL-safe
 * token from text using the configured URL key.
 */
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;

namespace BLL.Recruitment.AppServices
{
    public class CommonFunctionsService
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Builds one `Notification` with one `NotificationUser` per entry in `users`, so a
        /// repeated user code gets repeated rows. It only adds it to the repository; the caller
        /// must commit.
        /// </summary>
        protected void SendNotificationToUsers(string notificationUrl, int userCode, int entityCode, int personalInterviewStageCode, EmailTemplate emailTemplate, List<int> users)
        {
            // A null or empty user list writes nothing, so no notification exists without
            // recipients.
            if (users == null || users.Count == 0)
            {
                return;
            }

            var notification = new Notification
            {
                NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                EntityCode = entityCode,
                PersonalInterviewStageCode = personalInterviewStageCode,
                Subject = emailTemplate.Subject,
                Body = emailTemplate.Body,
                CreatedBy = userCode,
                CreationDate = GetClientDateTime(DateTime.UtcNow),
                NotificationUrl = notificationUrl,
            };
            foreach (var user in users)
            {
                notification.NotificationUsers.Add(new NotificationUser { UserCode = user });
            }
            _unitOfWork.notificationRepository.Add(notification);
        }

        /// <summary>
        /// Converts to the server's local zone. `DateTime.UtcNow` has Utc kind, so for example
        /// 10:00 UTC becomes 13:00 on a UTC+3 server.
        /// </summary>
        protected DateTime GetClientDateTime(DateTime dateTime)
        {
            return TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.Local);
        }

        /// <summary>
        /// Derives a 32-byte AES key as the SHA-256 of the configured key text. It encrypts the
        /// UTF-8 text with CBC under the random IV from `Aes.Create`, then encodes the IV followed
        /// by the ciphertext as unpadded Base64Url. For example, "abc" pads to 16 bytes, giving 32
        /// bytes in total and 43 characters. A reader must split off the first 16 bytes as the IV.
        /// </summary>
        protected string EncryptUrl(string text)
        {
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(AppConfiguration.UrlEncryptionKey));
            return Base64Url.EncodeToString([.. aes.IV, .. aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV)]);
        }

        public CommonFunctionsService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
