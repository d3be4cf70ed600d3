/*
 * Survey types, the categories they may use and the link rows that join them. A type lists its
 * SurveyTypeCategory rows through the SurveyTypeCode foreign key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.AdditionalHR.Entities.Survey
{
    public class SurveyType
    {
        [Key]
        public int SurveyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool WithoutCategories { get; set; }
        [ForeignKey("SurveyTypeCode")]
        public virtual ICollection<SurveyTypeCategory> SurveyTypeCategories { get; set; } = new List<SurveyTypeCategory>();
    }

    /// <summary>
    /// One row per pairing of a survey type with a SurveyCategory, linked only by codes.
    /// </summary>
    public class SurveyTypeCategory
    {
        [Key]
        public int SurveyTypeCategoryCode { get; set; }
        public int SurveyTypeCode { get; set; }
        public int SurveyCategoryCode { get; set; }
    }

    public class SurveyCategory
    {
        [Key]
        public int SurveyCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
