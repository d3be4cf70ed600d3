using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Recruitment.Entities
{
    [Table("RecruitJob")]
    public class RecruitJob
    {
        [Key]
        public int RecruitJobCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public int? WorkSiteCode { get; set; }
        public int PositionCode { get; set; }
        [ForeignKey(nameof(WorkSiteCode))]
        public WorkSite WorkSiteNavigation { get; set; }
        [ForeignKey(nameof(PositionCode))]
        public Position PositionNavigation { get; set; }
        [ForeignKey(nameof(Entities.RecruitJobStages.RecruitJobCode))]
        public List<RecruitJobStages> RecruitJobStages { get; set; } = new();
    }

    public class RecruitJobStages
    {
        [Key]
        public int RecruitJobStageCode { get; set; }
        public int RecruitJobCode { get; set; }
    }

    public class RecruitJobQuestion
    {
        [Key]
        public int RecruitJobQuestionCode { get; set; }
    }

    public class RecruitJobAnswer
    {
        [Key]
        public int RecruitJobAnswerCode { get; set; }
    }

    public class RecruitJobDocumentType
    {
        [Key]
        public int RecruitJobDocumentTypeCode { get; set; }
    }

    public class RecruitJobOnlineColumn
    {
        [Key]
        public int RecruitJobOnlineColumnCode { get; set; }
    }

    public class QuestionTemplate
    {
        [Key]
        public int QuestionTemplateCode { get; set; }
    }

    public class EmailTemplateLevel
    {
        [Key]
        public int EmailTemplateLevelCode { get; set; }
    }

    public class EmailTemplate
    {
        [Key]
        public int EmailTemplateCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public int? EmailTemplateLevelCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
