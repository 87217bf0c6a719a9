using System;
using System.Linq;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Services.NavigationUrlParser
{
    /// <summary>
    /// Classifies the links the CMS, the API and deep links hand the app, by scheme and by the
    /// shop's path conventions: "/search?w=" keyword searches, "/shop/" categories, "/style/"
    /// product pages, the clearance ("/clearance"), sale ("sale." sites) and sale event ("/event")
    /// variants of lists, and the app's own sections.
    /// </summary>
    public class NavigationUrlParserService : INavigationUrlParserService
    {
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider;

        public NavigationUrlParserService(IItemCodeFormatProvider itemCodeFormatProvider)
        {
            _itemCodeFormatProvider = itemCodeFormatProvider;
        }

        public NavigationUrlType GetNavigationUrlType(string url, bool urlNotFromApi = false)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return NavigationUrlType.Unknown;
            }

            var link = url.Trim().ToLowerInvariant();
            if (link.StartsWith("tel:")) return NavigationUrlType.Telephone;
            if (link.StartsWith("mailto:")) return NavigationUrlType.Email;

            // A path ("/shop/...") is a relative link, though Unix runtimes parse it as an absolute
            // file address.
            Uri absolute = null;
            if (!link.StartsWith("/")) Uri.TryCreate(link, UriKind.Absolute, out absolute);
            if (absolute != null && absolute.Scheme != Uri.UriSchemeHttp && absolute.Scheme != Uri.UriSchemeHttps)
            {
                // market:, itms-apps: and the like open the store app.
                return link.StartsWith("market:") || link.StartsWith("itms") ? NavigationUrlType.AppStore : NavigationUrlType.Browser;
            }

            var host = absolute?.Host ?? string.Empty;
            var path = absolute != null ? absolute.AbsolutePath : link.Split('?', '#')[0];
            var query = absolute != null ? absolute.Query : (link.Contains('?') ? link.Substring(link.IndexOf('?')) : string.Empty);

            if (path.EndsWith(".pdf")) return NavigationUrlType.PDF;

            var isSaleEvent = path.StartsWith("/event");
            var isSale = host.StartsWith("sale.");
            var isClearance = host.StartsWith("clearance.") || path.Contains("/clearance");

            if (path.EndsWith("/search") && (query.Contains("w=") || query.Contains("keyword=")))
            {
                if (isSaleEvent) return NavigationUrlType.ProductListPageSaleEventKeyword;
                if (isSale) return NavigationUrlType.ProductListPageSaleKeyword;
                if (isClearance) return NavigationUrlType.ProductListPageClearanceKeyword;
                return NavigationUrlType.ProductListPageKeyword;
            }

            if (path.Contains("/shop/") || path.EndsWith("/shop"))
            {
                if (isSaleEvent) return NavigationUrlType.ProductListPageSaleEventCategory;
                if (isSale) return NavigationUrlType.ProductListPageSaleCategory;
                if (isClearance) return NavigationUrlType.ProductListPageClearanceCategory;
                return NavigationUrlType.ProductListPageCategory;
            }

            if (path.Contains("/style/") || IsItemCode(path))
            {
                return NavigationUrlType.ProductDetailsPage;
            }

            var section = GetSection(path);
            if (section != NavigationUrlType.Unknown)
            {
                return section;
            }

            if (path.Length == 0 || path == "/" || path == "/home")
            {
                return NavigationUrlType.HomePage;
            }

            // A relative link, or any link from the shop's own API, names a storefront page; an
            // absolute link from elsewhere (a deep link) that matched nothing opens in the browser.
            return absolute == null || !urlNotFromApi ? NavigationUrlType.CMSStorefront : NavigationUrlType.ExternalWeb;
        }

        public string ReturnProductListPageKeyword(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return string.Empty;
            }

            var queryStart = url.IndexOf('?');
            if (queryStart >= 0)
            {
                foreach (var pair in url.Substring(queryStart + 1).Split('&'))
                {
                    var parts = pair.Split(new[] { '=' }, 2);
                    if (parts.Length == 2 && (parts[0].Equals("w", StringComparison.OrdinalIgnoreCase) || parts[0].Equals("keyword", StringComparison.OrdinalIgnoreCase)))
                    {
                        return Uri.UnescapeDataString(parts[1].Replace('+', ' '));
                    }
                }
            }

            // No keyword parameter: the last path segment is the keyword.
            var path = (queryStart >= 0 ? url.Substring(0, queryStart) : url).TrimEnd('/');
            return Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1));
        }

        private bool IsItemCode(string path)
        {
            var lastSegment = path.TrimEnd('/').Split('/').LastOrDefault();
            return !string.IsNullOrEmpty(lastSegment) && !string.IsNullOrEmpty(_itemCodeFormatProvider?.AddDashesInItemCode(lastSegment));
        }

        private static NavigationUrlType GetSection(string path)
        {
            if (path.Contains("/secure/account") || path.Contains("/myaccount") || path.StartsWith("/account")) return NavigationUrlType.MyAccount;
            if (path.Contains("/shoppingbag")) return NavigationUrlType.ShoppingBag;
            if (path.Contains("/checkout")) return NavigationUrlType.Checkout;
            if (path.Contains("/favourites")) return NavigationUrlType.Favourites;
            if (path.Contains("/storelocator")) return NavigationUrlType.StoreLocator;
            if (path.Contains("/settings")) return NavigationUrlType.Settings;
            if (path.Contains("/barcodescanner")) return NavigationUrlType.BarcodeScanner;
            if (path.Contains("/brands")) return NavigationUrlType.BrandsAZ;
            if (path.Contains("/zendesk")) return NavigationUrlType.Zendesk;
            if (path.Contains("/faq")) return NavigationUrlType.Faq;
            if (path.Contains("privacy")) return NavigationUrlType.Privacy;
            if (path.Contains("/terms")) return NavigationUrlType.Terms;
            if (path.Contains("/help")) return NavigationUrlType.Help;
            if (path.Contains("/evoucher")) return NavigationUrlType.Evouchers;
            if (path.Contains("/giftcard")) return NavigationUrlType.GiftCards;
            if (path.Contains("/flowers")) return NavigationUrlType.FlowersExternalLink;
            if (path.Contains("/sofas") || path.Contains("/chairs")) return NavigationUrlType.SofasChairs;
            if (path.Contains("/lingeriepass")) return NavigationUrlType.LingeriePass;
            if (path.Contains("/addtobag")) return NavigationUrlType.AddToBag;
            if (path.Contains("/addtofavourite")) return NavigationUrlType.AddToFavourite;
            if (path.StartsWith("/event/slot")) return NavigationUrlType.SaleEventSlotManagement;
            if (path.StartsWith("/event/shopnow")) return NavigationUrlType.SaleEventShopNow;
            if (path.Contains("/osa")) return NavigationUrlType.OsaPlp;
            return NavigationUrlType.Unknown;
        }
    }
}
