/*
 * Pairs the sort filter key "isort" with its display label.
 */
namespace AlmeTix.Shared.Constants
{
    public class NonStockFilters
    {
        //SortBy

        public const string SortByFilterName = "isort";
        public const string SortByFilterDisplayName = "Sort By";
    }
}
