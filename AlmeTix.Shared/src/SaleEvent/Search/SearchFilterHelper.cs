/*
 * Works out which filter options of a search are selected and removes them from a search URL.
 * GetActiveSaleEventFiltersAndOptions collects each selected option as a (filter name, option
 * value) pair, and RemoveSelectableFiltersFromUrl strips every such pair from the URL.
 */
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public static class SearchFilterHelper
    {
        public static HashSet<(string Name, string Value)> GetActiveSaleEventFiltersAndOptions(List<AlmeTix.Shared.Models.SearchFilter> searchFilters)
        {
            var activeFilterAndOptionSet = new HashSet<(string Name, string Value)>();

            // Selected is a string: only "true", in any letter case, counts; a null Selected
            // counts as not selected.
            var filterOptions = searchFilters.SelectMany(x => x.FilterOptions).Where(fo => fo.Selected?.Equals("true", System.StringComparison.OrdinalIgnoreCase) ?? false);

            foreach (var filterOption in filterOptions)
            {
                // The owning filter is the first one whose option list contains this option; a
                // name/value pair seen twice is kept once by the set.
                var searchFilter = searchFilters.Find(f => f.FilterOptions.Contains(filterOption));

                activeFilterAndOptionSet.Add((searchFilter.Name, filterOption.Value));
            }

            return activeFilterAndOptionSet;
        }

        public static string RemoveSelectableFiltersFromUrl(string initialUrl, List<AlmeTix.Shared.Models.SearchFilter> searchFilters)
        {
            var activeFilterAndOptions = GetActiveSaleEventFiltersAndOptions(searchFilters);
            foreach (var (Name, Value) in activeFilterAndOptions)
            {
                // Only a pair followed by an encoded space is removed, ignoring case: filter
                // "size" with value "M" removes "size:M%20" or "SIZE:m%20".
                initialUrl = initialUrl.Replace(Name + ":" + Value + "%20", string.Empty, System.StringComparison.InvariantCultureIgnoreCase);
            }

            return initialUrl;
        }
    }
}
