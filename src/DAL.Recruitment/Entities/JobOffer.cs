/*
 * Entity classes for job offers: a JobOffer to one ForeignerUser for one RecruitJob with its
 * JobOfferDetail children, and RecruitJobOfferParameter linking a job to the offer parameters it
 * uses.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Recruitment.Entities
{
    [Table("JobOffer")]
    public class JobOffer
    {
        [Key]
        public int JobOfferCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        /// <summary>
        /// Nullable; IJobOfferRepository declares GetMaxSerialNumber over the same user and job
        /// pair.
        /// </summary>
        public int? SerialNumber { get; set; }
        public byte? OfferStatus { get; set; }
        public bool SendEmail { get; set; }
        public string EmailSubject { get; set; }
        public string EmailContent { get; set; }
        [ForeignKey(nameof(ForeignerUserCode))]
        public ForeignerUser ForeignerUserNavigation { get; set; }
        /// <summary>
        /// A collection ForeignKey naming JobOfferDetail.JobOfferCode, so each detail belongs to
        /// one offer through that column.
        /// </summary>
        [ForeignKey(nameof(JobOfferDetail.JobOfferCode))]
        public List<JobOfferDetail> JobOfferDetails { get; set; } = new();
    }

    [Table("JobOfferDetail")]
    public class JobOfferDetail
    {
        [Key]
        public int JobOfferDetailCode { get; set; }
        public int JobOfferCode { get; set; }
    }

    public class JobOfferParameter
    {
        [Key]
        public int JobOfferParameterCode { get; set; }
    }

    public class JobOfferParameterGroup
    {
        [Key]
        public int JobOfferParameterGroupCode { get; set; }
    }

    [Table("RecruitJobOfferParameter")]
    public class RecruitJobOfferParameter
    {
        [Key]
        public int RecruitJobOfferParameterCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        [ForeignKey(nameof(JobOfferParameterCode))]
        public JobOfferParameter JobOfferParameterNavigation { get; set; }
    }
}
