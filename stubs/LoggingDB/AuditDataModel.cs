// Stands in for the maker's LoggingDB library (audit trail writer): one audit row.
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Text.Json.Serialization;

namespace LoggingDB
{
    public class AuditDataModel
    {
        [JsonIgnore]
        public EntityEntry Entry { get; set; }
        public string TableName { get; set; }
        public string KeyValues { get; set; }
        public string Action { get; set; }
        public string OldValues { get; set; }
        public string NewValues { get; set; }
        public int UserCode { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
        public int MenuCode { get; set; }
        public string MenuDescription { get; set; }
        public string MenuDescriptionAr { get; set; }
        public string IPAddress { get; set; }
        public string UserNameWin { get; set; }
        public DateTime ActionDate { get; set; }
    }
}
