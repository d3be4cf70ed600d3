/*
 * Survey transfer shapes: the survey, its questions taken from templates, and an employee's answer
 * to one question.
 */
namespace Models.AdditionalHR.Survey
{
    public class SurveyDto
    {
        public int SurveyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int SurveyTypeCode { get; set; }
        /// <summary>
        /// Nullable, so a survey can have no employee rule filter.
        /// </summary>
        public int? EmployeeRuleFilterId { get; set; }
    }

    public class SurveyQuestionDto
    {
        public int SurveyQuestionCode { get; set; }
        public int SurveyCode { get; set; }
        public int QuestionTemplateCode { get; set; }
    }

    public class EmployeeSurveyQuestionAnswerDto
    {
        public int EmployeeSurveyQuestionAnswerCode { get; set; }
        public int EmployeeSurveyCode { get; set; }
        public int SurveyCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string QuestionAnswer { get; set; }
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public class SurveyQuestionGridDto
    {
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public class SurveyEmployeeQuestionCustomDto
    {
    }
}
