namespace AlmeTix.Shared.SaleEvent.Search
{
    /// <summary>
    /// Empty type. SearchFilterHelper uses Models.SearchFilter, not this class.
    /// </summary>
    public class SearchFilter
    {
    }
}
