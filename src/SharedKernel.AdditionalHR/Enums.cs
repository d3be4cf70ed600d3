/*
 * Defines integer codes shared by the survey and orientation features: privilege identifiers,
 * question type numbers and an email template code.
 */
namespace SharedKernel.AdditionalHR
{
    /// <summary>
    /// Values run from 27000 to 27025 and skip 27006 and 27007, grouped by area: survey type,
    /// category, survey and employee survey.
    /// </summary>
    public enum SurveyPrivileges
    {
        SurveyType = 27000,
        AddSurveyType = 27001,
        EditSurveyType = 27002,
        DeleteSurveyType = 27003,
        SurveyTypeView = 27004,
        SaveSurveyType = 27005,
        SurveyCategory = 27008,
        SaveSurveyCategory = 27009,
        DeleteSurveyCategory = 27010,
        AddSurveyCategory = 27011,
        ViewSurveyCategory = 27012,
        EditSurveyCategory = 27013,
        Survey = 27014,
        SaveSurvey = 27015,
        AddSurvey = 27016,
        EditSurvey = 27017,
        DeleteSurvey = 27018,
        ViewSurvey = 27019,
        EmployeeSurvey = 27020,
        ViewEmployeeSurvey = 27021,
        AddEmployeeSurvey = 27022,
        SaveEmployeeSurvey = 27023,
        DeleteEmployeeSurvey = 27024,
        EditEmployeeSurvey = 27025,
    }
    public enum OrientationPrivileges
    {

        /// <summary>
        /// Declared first but numbered 1285, above the other orientation codes, so declaration
        /// order differs from numeric order.
        /// </summary>
        EmployeOrientationView = 1285,

        OrientationView = 1279,
        OrientationAdd = 1280,
        OrientationEdit = 1281,
        OrientationDelete = 1282,
        OrientationSave = 1283,

        OrientationAddQuestion = 1292,

    }
}
namespace SharedKernel.AdditionalHR
{

    /// <summary>
    /// Numbered 1 to 7 with no zero member, so a default QuestionTypes value matches no named type.
    /// </summary>
    public enum QuestionTypes
    {
        OpenQuestion = 1,
        ClosedQuestion = 2,
        NumRangeQuestion = 3,
        DateRangeQuestion = 4,
        MultiChoiceQuestion = 5,
        RatingQuestion = 6,
        RankingQuestions = 7,
    }
    public enum EmailTemplateCodes
    {
        SendEmployeeSurvey = 505,

    }
}
