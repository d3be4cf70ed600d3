/*
 * Entities for a survey, the question templates it includes, the employees linked to it and the
 * answers they give. SurveyQuestion and EmployeeSurvey are link rows keyed by their own codes, and
 * each answer row hangs off an EmployeeSurvey row plus a question template rather than off the
 * employee directly.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.AdditionalHR.Entities.Survey
{
    public class Survey
    {
        [Key]
        public int SurveyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int SurveyTypeCode { get; set; }
        /// <summary>
        /// Nullable, so a survey can be stored without a filter id.
        /// </summary>
        public int? EmployeeRuleFilterId { get; set; }
        [ForeignKey(nameof(SurveyTypeCode))]
        public virtual SurveyType SurveyType { get; set; }
    }

    public class SurveyQuestion
    {
        [Key]
        public int SurveyQuestionCode { get; set; }
        public int SurveyCode { get; set; }
        public int QuestionTemplateCode { get; set; }
    }

    public class EmployeeSurvey
    {
        [Key]
        public int EmployeeSurveyCode { get; set; }
        public int SurveyCode { get; set; }
        public int EmployeeCode { get; set; }
    }

    public class EmployeeSurveyQuestionAnswer
    {
        [Key]
        public int EmployeeSurveyQuestionAnswerCode { get; set; }
        public int EmployeeSurveyCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        /// <summary>
        /// Every kind of answer is stored as text in this one column.
        /// </summary>
        public string QuestionAnswer { get; set; }
    }
}
