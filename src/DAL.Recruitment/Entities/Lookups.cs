/*
 * Reference tables for the recruitment module, each keyed by its own code. Where a table has both
 * Name and Arabic_Name, queries pick one per request, as GetCandidatesForInterviewResult does with
 * Position names through HeaderDataProperties.IsArabicLanguage.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Recruitment.Entities
{
    public class CompanySize
    {
        [Key]
        public int CompanySizeCode { get; set; }
    }

    /// <summary>
    /// Referenced by RecruitEmployeeExperiance.CompanyDomainCode, which has no navigation to it.
    /// </summary>
    public class CompanyDomain
    {
        [Key]
        public int CompanyDomainCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class ReasonsRejectHiring
    {
        [Key]
        public int ReasonsRejectHiringCode { get; set; }
    }

    public class RecruitRequiredFiles
    {
        [Key]
        public int RecruitRequiredFileCode { get; set; }
    }

    public class JobCategory
    {
        [Key]
        public int JobCategoryCode { get; set; }
    }

    public class VisaStatus
    {
        [Key]
        public int VisaStatusCode { get; set; }
    }

    public class JobRole
    {
        [Key]
        public int JobRoleCode { get; set; }
    }

    public class JobType
    {
        [Key]
        public int JobTypeCode { get; set; }
    }

    /// <summary>
    /// RecruitJob.PositionCode points here, and this Name or Arabic_Name is shown as the job name
    /// in candidate listings.
    /// </summary>
    public class Position
    {
        [Key]
        public int PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class DocumentsTypes
    {
        [Key]
        public int DocumentsTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class TermAndCondition
    {
        [Key]
        public int TermAndConditionCode { get; set; }
    }

    public class WorkSite
    {
        [Key]
        public int WorkSiteCode { get; set; }
        /// <summary>
        /// Nullable, so a work site may have no country, and the navigation is then null.
        /// </summary>
        public int? CountryCode { get; set; }
        [ForeignKey(nameof(CountryCode))]
        public Country CountryNavigation { get; set; }
    }

    /// <summary>
    /// Not listed in RecruitmentContext's registration array; it joins the model through
    /// WorkSite.CountryNavigation, as Education and Nationality do through the RecruitJob link
    /// tables.
    /// </summary>
    public class Country
    {
        [Key]
        public int CountryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class Education
    {
        [Key]
        public int EducationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class Nationality
    {
        [Key]
        public int NationalityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
