/*
 * Defines survey management: full and paged listings, lookup, add, edit and delete, a paged search
 * of one survey's questions, sending a notification to a user, and listing a survey's questions
 * for an employee.
 */
using Models.AdditionalHR.Survey;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.AdditionalHR.IAppSerivce.Survey;
public interface ISurveyAppService : ILogData
{
    IReadOnlyList<SurveyDto> GetAll();

    PagingResult<SurveyDto> GetAllSearch(QuickSearchDto quickSearch);

    SurveyDto GetById(int id);

    int AddSurvey(SurveyDto model);

    int Delete(int id);

    int EditSurvey(SurveyDto model);

    PagingResult<SurveyQuestionGridDto> GetSurveyQuestionSearch(QuickSearchDto quickSearch, int surveyCode);

    int SendNotificationToUser(int surveyCode, int userCode);

    List<SurveyEmployeeQuestionCustomDto> GetSurveyQuestionList(int surveyCode, int employeeCode);
}
