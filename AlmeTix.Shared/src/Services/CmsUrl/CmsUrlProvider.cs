using System;
using System.Linq;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.NavigationUrlParser;

namespace AlmeTix.Shared.Services.CmsUrl
{
    /// <summary>
    /// Turns the shop links the CMS hands the app into what the app searches or opens: a category
    /// link ("/shop/...") into the catalogue's category address (relative to the catalogue API), a
    /// keyword link into its keyword, a storefront link into the storefront's page id.
    /// </summary>
    public class CmsUrlProvider : ICmsUrlProvider
    {
        private const string CategoryPath = "/shop/";

        private readonly INavigationUrlParserService _navigationUrlParserService;
        private readonly IClientSession _clientSession;

        public CmsUrlProvider(INavigationUrlParserService navigationUrlParserService, IClientSession clientSession)
        {
            _navigationUrlParserService = navigationUrlParserService;
            _clientSession = clientSession;
        }

        /// <summary>
        /// A site link (urlNotFromApi) with no category path cannot be mapped and gives an empty
        /// string; a link from the API is already the address to search.
        /// </summary>
        public string GetCMSCategoryUrl(string url, SearchType searchType = SearchType.Category, bool urlNotFromApi = false)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return string.Empty;
            }

            // Every keyword search type (Keyword, SaleKeyword, ClearanceKeyword...) searches the link's keyword.
            if (searchType.ToString().IndexOf("keyword", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return _navigationUrlParserService.ReturnProductListPageKeyword(url);
            }

            var link = url.Trim();
            var pathAndQuery = Uri.TryCreate(link, UriKind.Absolute, out var absolute) ? absolute.PathAndQuery : link;
            var categoryStart = pathAndQuery.IndexOf(CategoryPath, StringComparison.OrdinalIgnoreCase);
            if (categoryStart >= 0)
            {
                return "category/" + pathAndQuery.Substring(categoryStart + CategoryPath.Length);
            }

            return urlNotFromApi ? string.Empty : link;
        }

        /// <summary>
        /// The link's path is the page id ("/brand-page" gives "brand-page"); empty when it is
        /// not one of the configuration's storefronts.
        /// </summary>
        public string GetCMSStorefront(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return string.Empty;
            }

            var link = url.Trim();
            var path = Uri.TryCreate(link, UriKind.Absolute, out var absolute) ? absolute.AbsolutePath : link.Split('?', '#')[0];
            var pageId = path.Trim('/').ToLowerInvariant();
            var storefronts = _clientSession.AppConfig?.AvailableCMSStorefronts;
            var isStorefront = pageId.Length > 0
                               && (storefronts == null || storefronts.Count == 0 || storefronts.Contains(pageId, StringComparer.OrdinalIgnoreCase));
            return isStorefront ? pageId : string.Empty;
        }

        /// <summary>
        /// Links dropped into the CMS arrive percent-encoded ("https%3A%2F%2F..."); others are
        /// returned as they are.
        /// </summary>
        public string DecodeDragAndDropLink(string url)
        {
            return !string.IsNullOrEmpty(url) && url.Contains("%2F", StringComparison.OrdinalIgnoreCase)
                ? Uri.UnescapeDataString(url)
                : url;
        }
    }
}
