using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TelmeZo.Services.Storefront;
using TelmeZo.ViewModels;
using TelmeZo.ViewModels.Interfaces;
using TelmeZo.ViewModels.NewMenuLayout;
using TinyIoC;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.AZBrands;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Cms;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using Xunit;

namespace AlmeTix.Tests
{
    /// <summary>
    /// The home page, browsing, storefront pages and the A to Z brands: each job run in the host
    /// from the app's start, then the rules they rest on (where each link type of a storefront page
    /// goes, the brands grouped by letter).
    /// </summary>
    public class HomeAndBrowseJobsTests
    {
        private static T Fake<T>() => (T)DispatchProxy.Create(typeof(T), typeof(ShoppingBagViewModelTests.Fake));

        [Fact]
        public void TheHomeTabShowsTheCmsTeasersAndATeaserOpensItsCategory()
        {
            var run = HostRun.Run("wait\nscreen\ntap New Season Dresses\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var home = run.After("screen");
            foreach (var teaser in new[] { "New Season Dresses", "Men's Shirts", "Leather Trainers", "The Women's Edit", "Home Refresh" })
                Assert.Contains($"Label \"{teaser}\"", home);
            var results = run.After("wait", run.Output.IndexOf("> tap New Season Dresses"));
            Assert.Contains("#tool_bar_title \"DRESSES\"", results);
            Assert.Contains("\"Floral Wrap Dress\"", results);
            Assert.DoesNotContain("\"Men's Shirts\"", results);
        }

        // Home shown again after another tab keeps one cookie notice, not a second one over the first.
        [Fact]
        public void HomeShownAgainKeepsASingleCookieNotice()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntap Home\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var home = run.After("wait", run.Output.IndexOf("> tap Home"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(home, "TextView \"We use cookies"));
        }

        [Fact]
        public void TheMenuListsDepartmentsThenCategoriesThenCollectionsAndACollectionOpensItsResults()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntap WOMEN\nwait\ntap SHOP BY CATEGORY\nwait\ntap Dresses\nwait\nback\nquit");

            Assert.Equal(0, run.ExitCode);
            var departments = run.After("wait", run.Output.IndexOf("> tap Search"));
            foreach (var department in new[] { "WOMEN", "MEN", "KIDS", "HOME" })
                Assert.Contains($"#department_name_text \"{department}\"", departments);
            var categories = run.After("wait", run.Output.IndexOf("> tap WOMEN"));
            Assert.Contains("#categoryName \"SHOP BY CATEGORY\"", categories);
            Assert.Contains("#categoryName \"SHOP BY BRAND\"", categories);
            var collections = run.After("wait", run.Output.IndexOf("> tap SHOP BY CATEGORY"));
            foreach (var collection in new[] { "Dresses", "Tops", "Jeans", "Shoes", "Coats" })
                Assert.Contains($"#collectionNameLabel \"{collection}\"", collections);
            var results = run.After("wait", run.Output.IndexOf("> tap Dresses"));
            Assert.Contains("#tool_bar_title \"DRESSES\"", results);
            Assert.Contains("\"Jersey Maxi Dress\"", results);
            // Back steps back in the tab's own stack, to the collections.
            Assert.Contains("#collectionNameLabel \"Dresses\"", run.Output.Substring(run.Output.IndexOf("> back")));
        }

        [Fact]
        public void AStorefrontPageShowsItsContentAndItsAddToBagReachesTheBag()
        {
            var run = HostRun.Run("wait\ntap The Women's Edit\nwait\ntap Add Floral Wrap Dress size 8 to bag\nwait\ntap Bag\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var page = run.After("wait", run.Output.IndexOf("> tap The Women's Edit"));
            Assert.Contains("#tool_bar_title \"WOMEN\"", page);
            Assert.Contains("link \"Dresses\"", page);
            Assert.Contains("link \"Brands A-Z\"", page);
            var bag = run.After("wait", run.Output.IndexOf("> tap Bag"));
            Assert.Contains("#ItemDescriptionTextView \"Floral Wrap Dress\"", bag);
            Assert.Contains("#SelectedSizeTextView \"8\"", bag);
        }

        [Fact]
        public void TheBrandsDirectoryListsBrandsByLetterAndABrandOpensItsResults()
        {
            var run = HostRun.Run("wait\ntap The Women's Edit\nwait\ntap Brands A-Z\nwait\ntap Fernwell\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var brands = run.After("wait", run.Output.IndexOf("> tap Brands A-Z"));
            Assert.Contains("Label \"F\"\n", brands);
            Assert.True(brands.IndexOf("Label \"F\"") < brands.IndexOf("Label \"Fernwell\"") && brands.IndexOf("Label \"Fernwell\"") < brands.IndexOf("Label \"H\""));
            var results = run.After("wait", run.Output.IndexOf("> tap Fernwell"));
            Assert.Contains("#tool_bar_title \"FERNWELL\"", results);
            Assert.Contains("\"Floral Wrap Dress\"", results);
        }

        // A storefront image tapped in a department's categories is read against that department's landing page.
        [Fact]
        public async Task AStorefrontTappedInTheCategoriesGetsTheDepartmentsLandingPage()
        {
            var portrait = new StorefrontContent();
            var departments = Fake<IAsyncDepartmentDataProvider>();
            ((ShoppingBagViewModelTests.Fake)(object)departments).Returns["GetDepartmentLandingPageAsync"] = new Homepage { Content = new HomepageContent { Storefront = new HomePageContentStorefront { StorefrontContent = new List<StorefrontContent> { portrait } } } };
            var session = Fake<IClientSession>();
            ((ShoppingBagViewModelTests.Fake)(object)session).Returns["get_DepartmentDataProvider"] = departments;
            var storefront = Fake<IStorefrontService>();
            var categories = new CategoriesViewModel(Fake<ITinyMessengerHub>(), Fake<INavigationUrlParserService>(), Fake<ICmsUrlProvider>(), Fake<IAnalyticsService>(),
                Fake<IExponeaTrackingService>(), Fake<IFeatureService>(), storefront, session, Fake<AlmeTix.Shared.SaleEvent.Banners.IBannerService>());

            categories.PopulateProperties(new Department { Url = "/women" });
            await categories.Init();
            categories.StorefrontTapped(new System.Drawing.Point(10, 10), new System.Drawing.Rectangle(0, 0, 100, 100));

            Assert.Same(portrait, ((ShoppingBagViewModelTests.Fake)(object)storefront).Calls.Single().Args[2]);
        }

        // The women's storefront's view model over the session, telling the listener where its links go.
        static CMSStorefrontViewModel WomenStorefront(IClientSession session, ICMSStorefrontViewModelListener listener)
        {
            var container = TinyIoCContainer.Current;
            var parser = new NavigationUrlParserService(new ItemCodeFormatProvider());
            container.Register<INavigationUrlParserService>(parser);
            container.Register<ICmsUrlProvider>(new CmsUrlProvider(parser, session));
            container.Register(session);
            container.Register<ITinyMessengerHub>(new TinyMessengerHub());
            container.Register(Fake<IAnalyticsService>());
            container.Register(Fake<ICmsService>());
            container.Register(Fake<IEssentials>());
            var storefront = new CMSStorefrontViewModel { StorefrontListener = listener };
            storefront.SetupStorefront("women", false).Wait();
            return storefront;
        }

        [Theory]
        [InlineData("/shop/women-dresses", "HandleCategoryLink", "category/women-dresses")]
        [InlineData("/men", "HandleStorefrontLink", "men")]
        [InlineData("/style/101102", "HandleProductDetailsPageLink", "/style/101102")]
        [InlineData("/brands", "HandleBrandsAZLink", "/brands")]
        public void AStorefrontLinkGoesWhereItsTypeSays(string link, string handler, string target)
        {
            var listener = Fake<ICMSStorefrontViewModelListener>();
            var storefront = WomenStorefront(Fake<IClientSession>(), listener);

            storefront.CMSLinkSelected(link);

            var call = ((ShoppingBagViewModelTests.Fake)(object)listener).Calls.Single();
            Assert.Equal(handler, call.Name);
            Assert.Equal(target, call.Args[0]);
        }

        // Add-to-bag links, one without its item and one tapped twice, confirm the bag update once.
        [Fact]
        public void AStorefrontAddToBagLinkConfirmsTheBagUpdateOnce()
        {
            var session = Fake<IClientSession>();
            var bag = new Session();
            ((ShoppingBagViewModelTests.Fake)(object)session).Returns["get_CurrentSession"] = bag;
            var listener = Fake<ICMSStorefrontViewModelListener>();
            var storefront = WomenStorefront(session, listener);

            storefront.CMSLinkSelected("/addtobag");
            storefront.CMSLinkSelected("/addtobag?item=101102&option=01");
            storefront.CMSLinkSelected("/addtobag?item=101102&option=01");
            bag.BagUpdateInProgress = false;

            Assert.Single(((ShoppingBagViewModelTests.Fake)(object)listener).Calls, c => c.Name == "LaunchConfirmationPopUp");
        }

        [Fact]
        public void TheBrandsAreGroupedUnderTheirLettersAndABrandTappedGivesItsListing()
        {
            string selected = null;
            var list = new BrandsDirectoryListViewModel(apiUrl => selected = apiUrl);
            var fernwell = new BrandLabelModel { Name = "Fernwell", ApiUrl = "category/brand-fernwell" };

            list.SetBrands(new BrandsResponse
            {
                ActiveAlphabet = new List<string> { "A", "F" },
                BrandDirectory = new List<BrandDirectoryModel>
                {
                    new BrandDirectoryModel { BrandLabels = new List<BrandLabelModel> { new BrandLabelModel { Name = "Ashbrook" } } },
                    new BrandDirectoryModel { BrandLabels = new List<BrandLabelModel> { fernwell } },
                },
            });
            list.BrandLetterSelectionCommand.Execute(list.BrandLabelGroups[1][0]);

            Assert.Equal(new[] { "A", "F" }, list.BrandLabelGroups.Select(g => g.GroupName));
            Assert.Equal(new[] { "Ashbrook" }, list.BrandLabelGroups[0].Select(b => b.Name));
            Assert.Same(fernwell, list.BrandLabelGroups[1].Single());
            Assert.Equal(new[] { "A", "F" }, list.CharacterSelectorViewModel.Letters);
            Assert.Equal("category/brand-fernwell", selected);
        }
    }
}
