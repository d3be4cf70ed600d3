/*
 * Entity classes for notifications: each Notification holds its subject, body, link and creator,
 * and lists its recipients as NotificationUser rows tied back by NotificationCode.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Recruitment.Entities
{
    public class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
        public int NotificationTypeCode { get; set; }
        public int EntityCode { get; set; }
        public int? PersonalInterviewStageCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string NotificationUrl { get; set; }
        /// <summary>
        /// NotificationUser is not registered in RecruitmentContext directly; it enters the model
        /// through this collection.
        /// </summary>
        [ForeignKey(nameof(NotificationUser.NotificationCode))]
        public List<NotificationUser> NotificationUsers { get; set; } = new();
    }

    public class NotificationUser
    {
        [Key]
        public int NotificationUserCode { get; set; }
        public int NotificationCode { get; set; }
        public int UserCode { get; set; }
    }
}
