using System;
using System.Collections.Generic;
using System.Linq;

namespace AlmeTix.Shared.SaleEvent.Search
{
    /// <summary>
    /// A sale-event search: its text, each chosen filter as a "name:value" term after it (the form
    /// SearchFilterHelper.RemoveSelectableFiltersFromUrl takes out again), the sort and the page.
    /// </summary>
    public class SearchQuery
    {
        public SearchQuery(string keyword)
        {
            Keyword = keyword ?? string.Empty;
        }

        public string Keyword { get; }
        public List<(string Name, string Value)> Filters { get; } = new List<(string Name, string Value)>();
        public string Sort { get; private set; }
        public int Page { get; private set; }

        /// <summary>
        /// Keeps the search text of an earlier search URL (its filter terms already taken out) and
        /// puts the given filters, sort and page on it.
        /// </summary>
        public static SearchQuery CreateFromFilterCollection(string apiUrl, IEnumerable<(string Name, string Value)> filters, string sort, int page = 0)
        {
            var query = new SearchQuery(ReadKeyword(apiUrl)) { Sort = sort, Page = page };
            query.Filters.AddRange(filters ?? Enumerable.Empty<(string, string)>());
            return query;
        }

        public string CreateUrl(string baseUrl)
        {
            var criteria = Uri.EscapeDataString(Keyword) + "%20" + string.Concat(Filters.Select(f => $"{f.Name}:{f.Value}%20"));
            var url = $"{baseUrl.TrimEnd('/')}/search?q={criteria}&page={Page}";
            return string.IsNullOrEmpty(Sort) ? url : url + "&sort=" + Uri.EscapeDataString(Sort);
        }

        private static string ReadKeyword(string apiUrl)
        {
            var start = apiUrl?.IndexOf("q=", apiUrl.IndexOf('?') + 1, StringComparison.Ordinal) ?? -1;
            if (start < 0)
            {
                return string.Empty;
            }

            var end = apiUrl.IndexOf('&', start);
            var criteria = end < 0 ? apiUrl.Substring(start + 2) : apiUrl.Substring(start + 2, end - start - 2);
            return Uri.UnescapeDataString(criteria).Trim();
        }
    }
}
