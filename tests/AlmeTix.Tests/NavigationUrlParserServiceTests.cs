using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.NavigationUrlParser;
using Xunit;

namespace AlmeTix.Tests
{
    public class NavigationUrlParserServiceTests
    {
        private readonly NavigationUrlParserService _parser = new NavigationUrlParserService(new ItemCodeFormatProvider());

        [Theory]
        [InlineData(" ", NavigationUrlType.Unknown)]
        [InlineData("tel:0800123456", NavigationUrlType.Telephone)]
        [InlineData("mailto:help@shop.example", NavigationUrlType.Email)]
        [InlineData("market://details?id=app", NavigationUrlType.AppStore)]
        [InlineData("nxt://phone/home", NavigationUrlType.Browser)]
        [InlineData("https://www.store-uk.example/docs/returns.pdf", NavigationUrlType.PDF)]
        public void SchemeAndFileLinks(string url, NavigationUrlType expected)
        {
            Assert.Equal(expected, _parser.GetNavigationUrlType(url));
        }

        [Theory]
        [InlineData("https://www.store-uk.example/search?w=red+shirt", NavigationUrlType.ProductListPageKeyword)]
        [InlineData("https://sale.store-uk.example/search?keyword=shirt", NavigationUrlType.ProductListPageSaleKeyword)]
        [InlineData("https://www.store-uk.example/clearance/search?w=shirt", NavigationUrlType.ProductListPageClearanceKeyword)]
        [InlineData("https://www.store-uk.example/event/search?w=shirt", NavigationUrlType.ProductListPageSaleEventKeyword)]
        [InlineData("https://www.store-uk.example/shop/women-tops", NavigationUrlType.ProductListPageCategory)]
        [InlineData("https://sale.store-uk.example/shop/women-tops", NavigationUrlType.ProductListPageSaleCategory)]
        [InlineData("https://clearance.store-uk.example/shop/women-tops", NavigationUrlType.ProductListPageClearanceCategory)]
        [InlineData("https://www.store-uk.example/event/shop/women-tops", NavigationUrlType.ProductListPageSaleEventCategory)]
        public void SearchAndCategoryLinksTakeTheirSiteVariant(string url, NavigationUrlType expected)
        {
            Assert.Equal(expected, _parser.GetNavigationUrlType(url, true));
        }

        [Theory]
        [InlineData("https://www.store-uk.example/style/st123/a12345")]
        [InlineData("https://www.store-uk.example/g12/123456")]
        [InlineData("/123-456")]
        public void StylePagesAndItemCodesAreProductPages(string url)
        {
            Assert.Equal(NavigationUrlType.ProductDetailsPage, _parser.GetNavigationUrlType(url, true));
        }

        [Theory]
        [InlineData("https://www.store-uk.example/secure/account/orders", NavigationUrlType.MyAccount)]
        [InlineData("https://www.store-uk.example/shoppingbag", NavigationUrlType.ShoppingBag)]
        [InlineData("https://www.store-uk.example/event/slot", NavigationUrlType.SaleEventSlotManagement)]
        public void AppSectionsByPath(string url, NavigationUrlType expected)
        {
            Assert.Equal(expected, _parser.GetNavigationUrlType(url, true));
        }

        [Theory]
        [InlineData("https://www.store-uk.example/", true, NavigationUrlType.HomePage)]
        [InlineData("https://www.store-uk.example/brand-page", false, NavigationUrlType.CMSStorefront)]
        [InlineData("/brand-page", true, NavigationUrlType.CMSStorefront)]
        [InlineData("https://www.store-uk.example/brand-page", true, NavigationUrlType.ExternalWeb)]
        public void UnmatchedLinksAreStorefrontsUnlessAbsoluteFromOutside(string url, bool urlNotFromApi, NavigationUrlType expected)
        {
            Assert.Equal(expected, _parser.GetNavigationUrlType(url, urlNotFromApi));
        }

        [Theory]
        [InlineData("https://www.store-uk.example/search?p=2&w=red%20shirt", "red shirt")]
        [InlineData("https://www.store-uk.example/search?keyword=red+shirt", "red shirt")]
        [InlineData("https://www.store-uk.example/search/jeans/", "jeans")]
        public void KeywordComesFromTheQueryElseTheLastSegment(string url, string expected)
        {
            Assert.Equal(expected, _parser.ReturnProductListPageKeyword(url));
        }
    }
}
