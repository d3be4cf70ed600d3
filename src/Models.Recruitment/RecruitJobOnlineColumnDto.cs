/*
 * Small recruitment shapes: a job's online columns, document type lookups, a request to save
 * document types, and the interview stage lookup.
 */
namespace Models.Recruitment
{
    public class RecruitJobOnlineColumnDto
    {
        public int RecruitJobCode { get; set; }
        public string ColumnName { get; set; }
    }

    public class JobDocumentsTypesDto
    {
        public int DocumentsTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    /// <summary>
    /// Property names are lower camel case, unlike the other DTOs. selectedIds starts as an empty
    /// list.
    /// </summary>
    public class SaveJobDocumentType
    {
        public int recruitJobCode { get; set; }
        public List<int> selectedIds { get; set; } = new();
    }

    public class PersonalInterviewStageDto
    {
        public int PersonalInterviewStageCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
