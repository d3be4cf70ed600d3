/*
 * Survey type shapes. A type carries a flag for working without categories and a list of links to
 * categories, which are separate lookup records.
 */
namespace Models.AdditionalHR.Survey
{
    public class SurveyTypeDto
    {
        public int SurveyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool WithoutCategories { get; set; }
        /// <summary>
        /// Left unset by default, so this list is null until a caller fills it.
        /// </summary>
        public List<SurveyTypeCategoryDto> SurveyTypeCategories { get; set; }
    }

    public class SurveyTypeCategoryDto
    {
        public int SurveyTypeCategoryCode { get; set; }
        public int SurveyTypeCode { get; set; }
        public int SurveyCategoryCode { get; set; }
    }

    public class SurveyCategoryDto
    {
        public int SurveyCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
