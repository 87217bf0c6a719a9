using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TelmeZo.Services;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Shared.Infrastructure.BotManager;
using AlmeTix.Shared.Infrastructure.Network;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using NorvaVio.Shared.Providers;
using AlmeTix.Shared.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.DependencyInjection;
using Xunit;

namespace AlmeTix.Tests
{
    /// <summary>
    /// The product page, its sizes, the personalised item and the sofa configurator:
    /// the rules the jobs rest on.
    /// </summary>
    public class ProductPageJobsTests
    {
        const string Open = "open https://www.store-uk.example/style/";

        private static T Fake<T>() => (T)DispatchProxy.Create(typeof(T), typeof(ShoppingBagViewModelTests.Fake));
        private static Dictionary<string, object> Returns(object fake) => ((ShoppingBagViewModelTests.Fake)fake).Returns;

        // What the host printed once the app settled after the step'th command that starts with command.
        static string After(HostRun run, string command, int step = 1)
        {
            var at = -1;
            for (var i = 0; i < step; i++) at = run.Output.IndexOf("> " + command, at + 1);
            return run.After("wait", at);
        }

        // A sale item's page: its title, sale and was price, colours and pictures; another colour
        // shows its own item number and its pictures in place of the first one's; a picture tapped
        // opens the zoom.
        [Fact]
        public void AProductPageShowsTheItemAndAnotherColourUpdatesIt()
        {
            var run = HostRun.Run(Open + "101102\nwait\ntap Colour Red Floral Is not selected\nwait\ntap plp_img\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var page = After(run, "open");
            Assert.Contains("#productSummaryTitle \"Floral Wrap Dress\"", page);
            Assert.Contains("#productSummaryPrice \"£26.00\"", page);
            Assert.Contains("#productSummaryWasPrice \"£38.00\"", page);
            Assert.Contains("#colourHeaderTextView \"Colour Blue Floral\"", page);
            Assert.Contains("desc=\"Image\"", page);
            var red = After(run, "tap Colour");
            Assert.Contains("#colourHeaderTextView \"Colour Red Floral\"", red);
            Assert.Contains("#productSummaryItemNumber \"101-112\"", red);
            Assert.Equal(System.Text.RegularExpressions.Regex.Matches(page, "desc=\"Image\"").Count,
                System.Text.RegularExpressions.Regex.Matches(red, "desc=\"Image\"").Count);
            Assert.Contains("#image_zoom_product_title_text_view \"Floral Wrap Dress\"", After(run, "tap plp_img"));
        }

        // The reviews of an item with some, from the server; an item with none offers no reviews.
        [Fact]
        public void ReviewsListTheItemsReviews()
        {
            var run = HostRun.Run(Open + "101101\nwait\ntap Reviews\nwait\nback\nwait\n" + Open + "101103\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var reviews = After(run, "tap Reviews");
            Assert.Contains("#ReviewsRecyclerView rows=3", reviews);
            Assert.Contains("#ProductReviewText \"Light and comfortable, the pockets are a bonus.\"", reviews);
            var none = After(run, "open", 2);
            Assert.Contains("rated 0 stars with 0 reviews", none);
            Assert.DoesNotContain("#reviewsButton", none);
        }

        // Add to bag without a size asks for one and opens the sizes (with their stock); the size
        // chosen then goes in the bag: the notice shows, the bag tab counts it and the bag lists it.
        [Fact]
        public void ASizeChosenGoesInTheBag()
        {
            var run = HostRun.Run(Open + "101101\nwait\ntap addToBagButton\nwait\ntap 8\nwait\ntap X\nwait\ntap Bag\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var sizes = After(run, "tap addToBagButton");
            Assert.Contains("#stockMessageLabel \"Please select a size\"", sizes);
            Assert.Contains("CollectionView items=6", sizes);
            Assert.Contains("Label \"Only 2 left\"", sizes);
            Assert.Contains("[popup] Added to Bag", run.Output);
            Assert.Contains("#notificationsBadgeTextView \"1\"", After(run, "tap 8"));
            Assert.Contains("#BagItemContainer desc=\"Linen Midi Dress, £45, Item Number 101101, Size 8, Quantity 1", After(run, "tap Bag"));
        }

        // An item the service does not find is asked of the alternate service, also while no
        // language is selected.
        [Fact]
        public void AnItemNotFoundIsAskedOfTheAlternateServiceWithNoLanguageSelected()
        {
            var session = Fake<IClientSession>();
            var client = Fake<IHttpClientWrapper>();
            var factory = Fake<IHttpClientFactory>();
            Returns(session)["get_ApplicationSettingsProvider"] = Fake<IAppSettingsProvider>();
            Returns(factory)["CreateHttpClient"] = client;
            Returns(client)["SendAsync"] = new HttpResponseMessage(HttpStatusCode.NotFound);
            var handler = new ApiRequestHandler(session, factory, Fake<ICyfMonitorWrapper>(), Fake<IAppValueProvider>(), Fake<ILoggingProvider>(), Fake<IFeatureService>());
            handler.Initialize("http://api.example/", null, "http://alt.example/");

            handler.GetAsync<Content>("item/101101").Wait();

            Assert.Equal(2, ((ShoppingBagViewModelTests.Fake)(object)client).Calls.Count(c => c.Name == "SendAsync"));
        }

        // An item's request waits for the cookie update that goes before it.
        [Fact]
        public void AnItemRequestWaitsForTheCookieUpdateBeforeIt()
        {
            var session = Fake<IClientSession>();
            var cookies = new TaskCompletionSource<object>();
            Returns(session)["UpdateApplicationCookies"] = cookies.Task;
            var handler = new ApiRequestHandler(session, Fake<IHttpClientFactory>(), Fake<ICyfMonitorWrapper>(), Fake<IAppValueProvider>(), Fake<ILoggingProvider>(), Fake<IFeatureService>());

            var tasks = handler.BuildPreProcessTasks();
            SpinWait.SpinUntil(() => tasks.Count > 0, 1000);

            Assert.False(Task.WaitAll(tasks.ToArray(), 200));
            cookies.SetResult(null);
            Assert.True(Task.WaitAll(tasks.ToArray(), 1000));
        }

        // The sizing guide of the item's sizes, from the server, in centimetres.
        [Fact]
        public void TheSizingGuideShowsTheItemsGuide()
        {
            var run = HostRun.Run(Open + "101101\nwait\ntap sizeSelectButton\nwait\ntap View Sizing Guide\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var guide = After(run, "tap View Sizing Guide");
            Assert.Contains("Label \"Women's Clothing\"", guide);
            Assert.Contains("Picker \"cm\"", guide);
            Assert.Contains("Label \"78\"", guide);
            Assert.Contains("Label \"How to measure\"", guide);
        }
        // Rate this app, chosen from the menu, hands over to the store's review page.
        [Fact]
        public void RateThisAppOpensTheStoresReviewPage()
        {
            var run = HostRun.Run("wait\ntap cogButton\nwait\ntap Rate This App (v1.0.0)\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("[intent] VIEW market://details?id=&showAllReviews=true", run.Output + run.Errors);
        }

        // The sofa from the furniture storefront: a bigger size and a dearer fabric each move the
        // price; the fabric's details and the terms open; the sofa as configured goes in the bag.
        [Fact]
        public void TheConfiguratorsChoicesSetThePriceAndTheSofaGoesInTheBag()
        {
            var run = HostRun.Run("wait\ntap Made to Order Sofas\nwait\ntap Harlow Sofa\nwait\ntap Terms & Conditions\nwait\nback\nwait\ntap Change Size & Shape\nwait\n"
                + "tap 3 Seater - £799.00\nwait\ntap Select Size\nwait\ntap Change Colour & Fabric\nwait\ntap Ocean\nwait\ntap SelectedIndicatorImageView\nwait\nback\nwait\n"
                + "tap Select Fabric\nwait\ntap cta_add_to_bag\nwait\ntap Bag\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("#cta_add_to_bag \"Add To Bag (£649)\"", After(run, "tap Harlow Sofa"));
            Assert.Contains("#sbc_options_header_price_txt \"£799\"", After(run, "tap 3 Seater"));
            Assert.Contains("#sbc_fabric_info_total_price \"£899\"", After(run, "tap SelectedIndicatorImageView"));
            var page = After(run, "tap Select Fabric");
            Assert.Contains("#sbc_option_price \"£899\"", page);
            Assert.Contains("#selection_text \"Soft Velvet Ocean\"", page);
            Assert.Contains("TextView \"Made to order\"", After(run, "tap Terms"));
            Assert.Contains("#ItemDescriptionTextView \"Harlow Sofa 3 Seater in Soft Velvet Ocean\"", After(run, "tap Bag"));
        }

        // The sofa page's video: its play button hands the video's address to the player.
        [Fact]
        public void TheSofasVideoPlays()
        {
            var run = HostRun.Run("wait\ntap Made to Order Sofas\nwait\ntap Harlow Sofa\nwait\ntap playButtonOnImage\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Matches("VideoPage\n\\s+WebView url=http://127.0.0.1:\\d+/api/cdn/video/501.mp4", After(run, "tap playButtonOnImage"));
        }

        // A long press on a result tile peeks at that item; Close shuts the peek.
        [Fact]
        public void ALongPressOnAResultPeeksAtTheItem()
        {
            var run = HostRun.Run("wait\ntap Search\nwait\ntype searchEditText dress\nenter searchEditText\nwait\npress SearchResultsCollViewCellImageCarouselView\nwait\ntap Close\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Matches("ProductPeekPage\n\\s+Label \"101-101\"", After(run, "press"));
            Assert.DoesNotContain("ProductPeekPage", After(run, "tap Close"));
        }

        // A colour coming soon offers NOTIFY ME; the email given goes to the server.
        [Fact]
        public void NotifyMeOfAColourComingSoon()
        {
            var run = HostRun.Run(Open + "105111\nwait\ntap sizeSelectButton\nwait\ntap 8\nwait\ntap addToBagButton\nwait\n"
                + "type NotifyMeEmailTextEntry ann@example.com\ntap addToBagButton\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("#addToBagButton \"NOTIFY ME\"", After(run, "open"));
            Assert.Contains("#addToBagButton \"SUBMIT EMAIL ADDRESS\"", After(run, "tap addToBagButton"));
            Assert.Contains("#thanksGroup", After(run, "tap addToBagButton", 2));
            Assert.Contains("[api] notify ann@example.com when 105-111 is in stock", run.Errors);
        }

        [Fact]
        public void ThePriceIsTheColoursSalePriceUntilASizeIsChosenThenThatSizes()
        {
            var vm = new ProductPageDetailsViewModel(new FeatureService())
            {
                ActiveCustomColor = new CustomColor { RawItemNumber = "101102", FormattedCost = "£30", WasPrice = "£40", IsDiscounted = true },
            };
            Assert.Equal("£30", vm.PriceText);
            Assert.Equal("£40", vm.WasPrice);
            Assert.True(vm.IsDiscountedOnInternational);

            vm.ActiveOption = new ItemInfoOption { Name = "12", FormattedPrice = "£28" };
            Assert.Equal("£28", vm.PriceText);
        }

        [Fact]
        public void AnotherColourShowsItsOwnSizes()
        {
            var vm = new ProductPageDetailsViewModel(new FeatureService()) { ItemNumber = "101101" };
            var navy = new List<ItemInfoOption> { new ItemInfoOption { Name = "8", Stock = new Stock { Status = "InStock" } } };
            var sage = new List<ItemInfoOption> { new ItemInfoOption { Name = "8", Stock = new Stock { Status = "SoldOut" } } };
            vm.ItemSizes["101101"] = navy;
            vm.ItemSizes["101111"] = sage;
            vm.RefreshActiveOptions();
            Assert.Same(navy, vm.ActiveOptions);

            vm.ActiveCustomColor = new CustomColor { RawItemNumber = "101111" };
            vm.RefreshActiveOptions();
            Assert.Same(sage, vm.ActiveOptions);
            Assert.True(vm.ShouldShowSizeDropDown());
        }

        [Fact]
        public void OnlyAConfiguredItemFromThePersonalisationPageGoesInTheBag()
        {
            var hub = new TinyMessengerHub();
            TinyIoC.TinyIoCContainer.Current.Register<ITinyMessengerHub>(hub);
            TinyIoC.TinyIoCContainer.Current.Register<IAppValueProvider>(new AppValueProvider(null));
            var added = new List<AddToBagMessage>();
            hub.Subscribe<AddToBagMessage>(added.Add);
            var vm = new PersonalisedItemViewModel();

            Assert.False(vm.AddItemToBag("<html>not an item</html>"));
            Assert.False(vm.AddItemToBag("{\"ItemType\":\"P\",\"ItemId\":\"\"}"));
            Assert.Empty(added);

            Assert.True(vm.AddItemToBag("{\"ItemType\":\"P\",\"ItemId\":\"402102\",\"PrintJobRef\":\"J1\",\"Summary\":[{\"Field\":\"Line 1\",\"Value\":\"ANNA\"}]}"));
            Assert.Equal("J1", vm.CustomItemReference);
            Assert.Equal("402102", Assert.Single(added).CustomItemModel.ItemId);
        }

        // The peek is built with no bag action: a null argument fills its place.
        [Fact]
        public void ConstructPutsANullArgumentInItsPlace()
        {
            var built = new ServiceCollection().BuildServiceProvider().Construct<System.Tuple<string, System.Action<int>, int>>("101-101", null, 3);
            Assert.Equal(("101-101", (System.Action<int>)null, 3), (built.Item1, built.Item2, built.Item3));
        }

        [Fact]
        public void TheConfiguratorsPriceIsWholePoundsWithThousandsAndPenceWhenThereAreAny()
        {
            var pounds = new Currency { Symbol = "£" };
            Assert.Equal("£1,299", pounds.FormattedPrice("1299", false));
            Assert.Equal("£1,299.50", pounds.FormattedPrice("1299.5", false));
            Assert.Equal("£1,299.00", pounds.FormattedPrice("1299", true));
        }
    }
}
