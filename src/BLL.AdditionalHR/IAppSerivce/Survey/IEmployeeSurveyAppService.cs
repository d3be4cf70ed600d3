/*
 * Defines an employee's survey operations: a paged, quick-searchable survey list with an optional
 * employee code, and adding or editing that employee's answers as a batch.
 */
using Models.AdditionalHR.Survey;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.AdditionalHR.IAppSerivce.Survey;
public interface IEmployeeSurveyAppService : ILogData
{
    PagingResult<SurveyDto> GetEmployeeSurveys(int? employeeCode, QuickSearchDto quickSearch);

    int AddSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerDto> model, int employeeCode);

    int EditSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerDto> model, int employeeCode);
}
