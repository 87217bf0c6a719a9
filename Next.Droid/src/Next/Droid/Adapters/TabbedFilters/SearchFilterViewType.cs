namespace Next.Droid.Adapters.TabbedFilters
{
    /// <summary>
    /// Row types of the filter lists: stock or other filter categories on the left, the search bar
    /// or an option on the right.
    /// </summary>
    public enum SearchFilterViewType
    {
        Stock,
        NonStock,
        SearchBar,
        Option
    }
}
