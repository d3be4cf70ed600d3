/*
 * Shapes for recruitment job postings. Job data carries audit info and lists of education,
 * nationality and position rows. The search type reuses quick search with paging. The details
 * shape holds names already joined into display strings.
 */
using SharedKernel.Global.Dto;

namespace Models.Recruitment
{
    public class RecruitJobDto
    {
        public int RecruitJobCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public int? WorkSiteCode { get; set; }
        public int PositionCode { get; set; }
        public string PositionName { get; set; }
        public string JobDescription { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>
        /// Creation and modification stamps. CreateModifyDto.CreateFactory can build them, filling
        /// only one of the two pairs.
        /// </summary>
        public CreateModifyDto Audit { get; set; }
        /// <summary>
        /// All three lists start empty, so a job with no rows serialises as an empty list, not
        /// null.
        /// </summary>
        public List<RecruitJobEducationDto> RecruitJobEducations { get; set; } = new();
        public List<RecruitJobNationalityDto> RecruitJobNationalities { get; set; } = new();
        public List<RecruitJobPositionDto> RecruitJobPositions { get; set; } = new();
    }

    public class RecruitJobEducationDto
    {
        public int EducationCode { get; set; }
    }

    public class RecruitJobNationalityDto
    {
        public int NationalityCode { get; set; }
    }

    public class RecruitJobPositionDto
    {
        public int PositionCode { get; set; }
        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Adds nothing to QuickSearchDto. It exists as a distinct type carrying the quick search text,
    /// flag and paging.
    /// </summary>
    public class RecruitJobSearch : QuickSearchDto
    {
    }

    public class RecruitJobDetailsDto
    {
        public int RecruitJobCode { get; set; }
        public string PositionName { get; set; }
        public string Arabic_PositionName { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Educations and Nationalities are single strings rather than lists.
        /// </summary>
        public string Educations { get; set; }
        public string Nationalities { get; set; }
        public string JobDescription { get; set; }
    }
}
