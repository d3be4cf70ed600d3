/*
 * Sends the same email template to a list of employees and optionally records a PMS notification
 * per employee through the given unit of work.
 */
using System.Net.Mail;
using DALTATO.ExtensionMethods;
using SharedKernel.BLL;
using SharedKernel.Global.Dto;

namespace BLL.PMS.Helper
{
    public static class PMSHelper
    {
        /// <summary>
        /// Mail and notification are independent. An employee with an invalid address gets no mail
        /// but still gets a notification row when `isSendNotification` is true. Nothing here calls
        /// `Commit`, so the caller's unit of work must persist the added notifications.
        /// </summary>
        public static void SendMail(DAL.PMS.IUnitOfWork unitOfWork, EmailTemplateDto emailTemplate, int actionBy, List<EmployeeDto> employees, SharedKernel.Global.SendEmailSetting.SendMailData sendMailData, int appraisalSettingDetailCode, bool isSendNotification)
        {
            foreach (var employee in employees)
            {
                // Only addresses passing `IsValidEmailAddress` are mailed, so a null or malformed
                // address is skipped instead of reaching the `MailAddress` constructor.
                if (employee.EMail.IsValidEmailAddress())
                    sendMailData.ConnectionString.SendMailWithEmbeddedImages(new List<MailAddress> { new MailAddress(employee.EMail, employee.Name) }, null, null, null, emailTemplate.Subject, emailTemplate.Body);

                // Each notification stores `appraisalSettingDetailCode` as its entity code and is
                // stamped with local server time taken at the moment it is added.
                if (isSendNotification)
                    unitOfWork.NotificationRepo.Add(new DAL.PMS.Entities.PerformanceSystem.Notification
                    {
                        EmailTemplateCode = emailTemplate.EmailTemplateCode,
                        EntityCode = appraisalSettingDetailCode,
                        EmployeeCode = employee.EmployeeCode,
                        Subject = emailTemplate.Subject,
                        Body = emailTemplate.Body,
                        Audit = new SharedKernel.Global.Entities.CreateModify { CreatedBy = actionBy, CreationDate = DateTime.Now }
                    });
            }
        }
    }
}
