// Stands in for the maker's LoggingDB library (audit trail writer): the data of the acting user and menu.
namespace LoggingDB.Model
{
    public class LogDataModel
    {
        public string IPAddress { get; set; }
        public int UserCode { get; set; }
        public int MenuCode { get; set; }
        public string UserNameWin { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
        public string MenuDescription { get; set; }
        public string MenuDescriptionAr { get; set; }
    }
}
