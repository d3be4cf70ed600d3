using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Recruitment.Entities
{
    public class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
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
