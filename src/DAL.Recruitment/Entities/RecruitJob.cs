/*
 * Entity classes describing a recruitment job and what hangs off it. RecruitJob names a Position
 * and an optional WorkSite, and owns link rows for its stages, educations, nationalities and extra
 * positions, each tied back through RecruitJobCode. Document types and online columns point at the
 * job by code with no collection on RecruitJob. Question and email template classes are declared
 * here too, with EmailTemplate rows keyed by type, optional level and optional general type.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SharedKernel.Global.Entities;

namespace DAL.Recruitment.Entities
{
    [Table("RecruitJob")]
    public class RecruitJob
    {
        [Key]
        public int RecruitJobCode { get; set; }
        /// <summary>
        /// Nullable; the same kind of code sits on EmailTemplate, and IJobApplyingStagesRepository
        /// declares GetGeneralTypeForRecJob returning this type.
        /// </summary>
        public byte? GeneralTypeCode { get; set; }
        public int? WorkSiteCode { get; set; }
        public int PositionCode { get; set; }
        public string JobDescription { get; set; }
        public bool IsOnline { get; set; }
        public CreateModify Audit { get; set; }
        [ForeignKey(nameof(WorkSiteCode))]
        public WorkSite WorkSiteNavigation { get; set; }
        [ForeignKey(nameof(PositionCode))]
        public Position PositionNavigation { get; set; }
        /// <summary>
        /// Qualified with Entities. because, inside this class, the bare name RecruitJobStages
        /// resolves to the list property, not the entity type.
        /// </summary>
        [ForeignKey(nameof(Entities.RecruitJobStages.RecruitJobCode))]
        public List<RecruitJobStages> RecruitJobStages { get; set; } = new();
        [ForeignKey(nameof(RecruitJobEducation.RecruitJobCode))]
        public List<RecruitJobEducation> RecruitJobEducations { get; set; } = new();
        [ForeignKey(nameof(RecruitJobNationality.RecruitJobCode))]
        public List<RecruitJobNationality> RecruitJobNationalities { get; set; } = new();
        [ForeignKey(nameof(RecruitJobPosition.RecruitJobCode))]
        public List<RecruitJobPosition> RecruitJobPositions { get; set; } = new();
    }

    /// <summary>
    /// The stages defined for the job as a whole; a candidate's own ordered plan lives separately
    /// in ForeignerJobStages.
    /// </summary>
    public class RecruitJobStages
    {
        [Key]
        public int RecruitJobStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        [ForeignKey(nameof(PersonalInterviewStageCode))]
        public PersonalInterviewStages PersonalInterviewStagesNavigation { get; set; }
    }

    public class RecruitJobEducation
    {
        [Key]
        public int RecruitJobEducationCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int EducationCode { get; set; }
        [ForeignKey(nameof(EducationCode))]
        public Education EducationNavigation { get; set; }
    }

    public class RecruitJobNationality
    {
        [Key]
        public int RecruitJobNationalityCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int NationalityCode { get; set; }
        [ForeignKey(nameof(NationalityCode))]
        public Nationality NationalityNavigation { get; set; }
    }

    public class RecruitJobPosition
    {
        [Key]
        public int RecruitJobPositionCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int PositionCode { get; set; }
        /// <summary>
        /// Only this link table carries an enable flag; the education and nationality links are
        /// plain rows.
        /// </summary>
        public bool IsEnabled { get; set; }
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
        public int RecruitJobCode { get; set; }
        public int DocumentsTypeCode { get; set; }
        [ForeignKey(nameof(DocumentsTypeCode))]
        public DocumentsTypes DocumentsTypeNavigation { get; set; }
    }

    public class RecruitJobOnlineColumn
    {
        [Key]
        public int RecruitJobOnlineColumnCode { get; set; }
        public int RecruitJobCode { get; set; }
        /// <summary>
        /// Column name stored as a free string, with no link to any table.
        /// </summary>
        public string ColumnName { get; set; }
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
        /// <summary>
        /// Both nullable, matching the nullable parameters of
        /// IEmailTemplateLevelRepository.GetEmailTemplate.
        /// </summary>
        public int? EmailTemplateLevelCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
