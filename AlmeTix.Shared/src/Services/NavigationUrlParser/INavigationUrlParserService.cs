namespace AlmeTix.Shared.Services.NavigationUrlParser
{
    /// <summary>
    /// Detect the type of URL for cms navigation.
    /// </summary>
    public interface INavigationUrlParserService
    {
        /// <summary>
        /// Set urlNotFromApi for URLs that come from outside the API, such as deep links, because
        /// they can be classified differently.
        /// </summary>
        NavigationUrlType GetNavigationUrlType(string url, bool urlNotFromApi = false);
        /// <summary>
        /// Extracts the product list page keyword from the URL.
        /// </summary>
        string ReturnProductListPageKeyword(string url);
    }
}
