namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One sort order offered with search results: its label, the value sent as "isort-" in the
    /// URL, and the API URL that gives the results in that order. Selected is "true" (any case)
    /// for the order in use.
    /// </summary>
    public class SearchResultsSortBy
    {
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public string ApiUrl { get; set; }
        public string Selected { get; set; }

        public bool IsSelected => string.Equals(Selected, "true", System.StringComparison.OrdinalIgnoreCase);
    }
}
