namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A search term the user searched for before, as ISearchHistoryService keeps it.
    /// </summary>
    public class RecentSearch
    {
        public string SearchTerm { get; set; }
    }
}
