/*
 * Defines survey type listing, paged search, lookup, deletion and a Save method whose id defaults
 * to 0, plus a separate read-only list from GetSurveyTypesWithoutCategories.
 */
using Models.AdditionalHR.Survey;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.AdditionalHR.IAppSerivce.Survey;
public interface ISurveyTypeAppService : ILogData
{
    IReadOnlyList<SurveyTypeDto> GetAll();

    public PagingResult<SurveyTypeDto> GetAllSearch(QuickSearchDto quickSearch);

    SurveyTypeDto GetById(int id);

    int Save(SurveyTypeDto model, int id = 0);

    int Delete(int id);

    public IReadOnlyList<SurveyTypeDto> GetSurveyTypesWithoutCategories();
}
