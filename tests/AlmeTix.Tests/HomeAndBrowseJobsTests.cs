using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TelmeZo.ViewModels;
using TelmeZo.ViewModels.Interfaces;
using TinyIoC;
using TinyMessenger;
using AlmeTix.Shared;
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

        [Theory]
        [InlineData("/shop/women-dresses", "HandleCategoryLink", "category/women-dresses")]
        [InlineData("/men", "HandleStorefrontLink", "men")]
        [InlineData("/style/101102", "HandleProductDetailsPageLink", "/style/101102")]
        [InlineData("/brands", "HandleBrandsAZLink", "/brands")]
        public void AStorefrontLinkGoesWhereItsTypeSays(string link, string handler, string target)
        {
            var container = TinyIoCContainer.Current;
            var parser = new NavigationUrlParserService(new ItemCodeFormatProvider());
            var session = Fake<IClientSession>();
            container.Register<INavigationUrlParserService>(parser);
            container.Register<ICmsUrlProvider>(new CmsUrlProvider(parser, session));
            container.Register(session);
            container.Register<ITinyMessengerHub>(new TinyMessengerHub());
            container.Register(Fake<IAnalyticsService>());
            container.Register(Fake<ICmsService>());
            container.Register(Fake<IEssentials>());
            var listener = Fake<ICMSStorefrontViewModelListener>();
            var storefront = new CMSStorefrontViewModel { StorefrontListener = listener };
            storefront.SetupStorefront("women", false).Wait();

            storefront.CMSLinkSelected(link);

            var call = ((ShoppingBagViewModelTests.Fake)(object)listener).Calls.Single();
            Assert.Equal(handler, call.Name);
            Assert.Equal(target, call.Args[0]);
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
