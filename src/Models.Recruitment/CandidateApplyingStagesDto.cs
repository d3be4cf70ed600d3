/*
 * Shapes for searching candidates by their interview stage and listing the results. Every filter
 * is nullable. The paged variant adds a paging request on top of the same filters.
 */
using DALTATO.ExtensionMethods.Paging;

namespace Models.Recruitment
{
    public class CandidateApplyingStagesSearchDto
    {
        /// <summary>
        /// Nullable, so a search can leave this filter unset. The same holds for the other two
        /// filters.
        /// </summary>
        public int? SrchRecruitJobCode { get; set; }
        public int? SrchInterviewStageCode { get; set; }
        public int? SrchApplyForJobCode { get; set; }
    }

    /// <summary>
    /// Inherits all three filters and adds only the paging request.
    /// </summary>
    public class CandidateApplyingStagesSearch : CandidateApplyingStagesSearchDto
    {
        public PagingRequest PagingRequest { get; set; }
    }

    /// <summary>
    /// One result row: the keys of the applying stage, application, job, candidate and stage, plus
    /// their display names.
    /// </summary>
    public class CandidateApplyingStagesDto
    {
        public int JobApplyingStageCode { get; set; }
        public int ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public string CandidateName { get; set; }
        public string JobName { get; set; }
        public string PersonalInterviewStageName { get; set; }
    }
}
