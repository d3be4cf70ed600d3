/*
 * Defines survey category listing, paged search, lookup and deletion, with a single Save method
 * whose id parameter defaults to 0 when omitted.
 */
using Models.AdditionalHR.Survey;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.AdditionalHR.IAppSerivce.Survey;

public interface ISurveyCategoryAppService : ILogData
{
    IReadOnlyList<SurveyCategoryDto> GetAll();

    PagingResult<SurveyCategoryDto> GetAllSearch(QuickSearchDto quickSearch);

    SurveyCategoryDto GetById(int id);

    public int Save(SurveyCategoryDto model, int id = 0);

    int Delete(int id);
}
