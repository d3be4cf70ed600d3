/*
 * Configuration entities for an appraisal: an AppraisalSetting ties an Evaluation to a year, each
 * AppraisalSettingDetail adds a SubEvaluation and an optional competency track, and each detail
 * holds per-period rows with an optional competency date window. Evaluation tracks list user types
 * through their detail rows. Navigations are virtual so the lazy-loading proxies set up in
 * PMSContext can load them on first access.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.PMS.Entities.PerformanceSystem
{
    public class Evaluation
    {
        [Key]
        public int EvaluationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class SubEvaluation
    {
        [Key]
        public int SubEvaluationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class AppraisalSetting
    {
        [Key]
        public int AppraisalSettingCode { get; set; }
        public int EvaluationCode { get; set; }
        public int PYear { get; set; }
        [ForeignKey(nameof(EvaluationCode))]
        public virtual Evaluation Evaluation { get; set; }
    }

    public class AppraisalSettingDetail
    {
        [Key]
        public int AppraisalSettingDetailCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        public int SubEvaluationCode { get; set; }
        /// <summary>
        /// Nullable, so a detail may have no competency track, in which case the CompetencyTrack
        /// navigation stays null.
        /// </summary>
        public int? CompetencyTrackCode { get; set; }
        [ForeignKey(nameof(AppraisalSettingCode))]
        public virtual AppraisalSetting AppraisalSetting { get; set; }
        [ForeignKey(nameof(SubEvaluationCode))]
        public virtual SubEvaluation SubEvaluation { get; set; }
        [ForeignKey(nameof(CompetencyTrackCode))]
        public virtual EvaluationTrack CompetencyTrack { get; set; }
        /// <summary>
        /// The attribute names the foreign key on the period-detail side,
        /// AppraisalSettingPeriodDetail.AppraisalSettingDetailCode; nameof only supplies that text.
        /// </summary>
        [ForeignKey(nameof(AppraisalSettingPeriodDetail.AppraisalSettingDetailCode))]
        public virtual ICollection<AppraisalSettingPeriodDetail> AppraisalSettingPeriodDetails { get; set; }
    }

    public class AppraisalSettingPeriod
    {
        [Key]
        public int AppraisalSettingPeriodCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class AppraisalSettingPeriodDetail
    {
        [Key]
        public int AppraisalSettingPeriodDetailCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public int AppraisalSettingPeriodCode { get; set; }
        /// <summary>
        /// Both dates are nullable, so a period row can be stored without a competency window, and
        /// no order between the two is enforced here.
        /// </summary>
        public DateTime? CompetencyFromDate { get; set; }
        public DateTime? CompetencyToDate { get; set; }
        [ForeignKey(nameof(AppraisalSettingPeriodCode))]
        public virtual AppraisalSettingPeriod AppraisalSettingPeriod { get; set; }
    }

    public class EvaluationTrack
    {
        [Key]
        public int EvaluationTrackCode { get; set; }
        /// <summary>
        /// Foreign key is EvaluationTrackDetail.EvaluationTrackCode; the collection has a singular
        /// name but holds every detail row of the track.
        /// </summary>
        [ForeignKey("EvaluationTrackCode")]
        public virtual ICollection<EvaluationTrackDetail> EvaluationTrackDetail { get; set; }
    }

    public class EvaluationTrackDetail
    {
        [Key]
        public int EvaluationTrackDetailCode { get; set; }
        public int EvaluationTrackCode { get; set; }
        public int UserTypeCode { get; set; }
    }
}
