/*
 * Paging state of a search result: item totals, current page, page sizes and limits, page count, a
 * list of page ranges that defaults to empty, and counts of pages before and after.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public class Pagination
    {
        public int TotalItems { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public int MaxPageSize { get; set; }
        public int MaxTotalResults { get; set; }
        public int TotalPages { get; set; }
        public IReadOnlyList<int> Ranges { get; set; } = Array.Empty<int>();
        public int PreviousPages { get; set; }
        public int FollowingPages { get; set; }
    }
}
