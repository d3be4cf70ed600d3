/*
 * Pairs a question template code with a survey type code as plain data.
 */
namespace Models.Recruitment;

public class QuestionTemplateSurveyDto
{
    public int QuestionTemplateCode { get; set; }
    public int SurveyTypeCode { get; set; }
}
