/*
 * Notification entities for AdditionalHR: a notification holding subject, body and URL, its
 * per-user recipient rows, and email templates that supply subject and body.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.AdditionalHR.Entities
{
    public class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
        public int NotificationTypeCode { get; set; }
        public int EntityCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string NotificationUrl { get; set; }
        /// <summary>
        /// The attribute names `NotificationUser.NotificationCode` as the foreign key, so each
        /// recipient row belongs to one notification.
        /// </summary>
        [ForeignKey("NotificationCode")]
        public virtual ICollection<NotificationUser> NotificationUsers { get; set; } = new List<NotificationUser>();
    }

    public class NotificationUser
    {
        [Key]
        public int NotificationUserCode { get; set; }
        public int NotificationCode { get; set; }
        public int UserCode { get; set; }
        /// <summary>
        /// Tracks read state separately for each recipient.
        /// </summary>
        public bool IsReaded { get; set; }
    }

    public class EmailTemplate
    {
        [Key]
        public int EmailTemplateCode { get; set; }
        /// <summary>
        /// Type code of the template, separate from its own key.
        /// </summary>
        public int EmailTemplateTypeCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
