/*
 * Quick search input: a flag, the search text, and the paging request.
 */
using DALTATO.ExtensionMethods.Paging;

namespace SharedKernel.Global.Dto
{
    public class QuickSearchDto
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }
}
