// Stand-in for DALTATO.ExtensionMethods.Paging (the maker's framework): pages and counts a query.
namespace DALTATO.ExtensionMethods.Paging
{
    public class PagingRequest
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
    }

    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = new();
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public static class PagingExtensions
    {
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, PagingRequest request)
        {
            int total = query.Count();
            if (request == null || request.PageSize <= 0)
                return new PagingResult<T> { Items = query.ToList(), TotalCount = total, PageNumber = 1, PageSize = total };

            int page = Math.Max(request.PageNumber, 1);
            return new PagingResult<T>
            {
                Items = query.Skip((page - 1) * request.PageSize).Take(request.PageSize).ToList(),
                TotalCount = total,
                PageNumber = page,
                PageSize = request.PageSize
            };
        }
    }
}
