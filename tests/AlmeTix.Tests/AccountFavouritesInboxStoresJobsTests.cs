using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using AlmeTix.Android.Services;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Providers;
using TelmeZo.Providers;
using TelmeZo.Services;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Models.ShoppingLists;
using TelmeZo.ViewModels;
using Xunit;

namespace AlmeTix.Tests
{
    // My account and order tracking, favourites and notify me, inbox and keep me in the
    // loop, help, store locator, sale-event wish list.
    public class AccountFavouritesInboxStoresJobsTests
    {
        [Fact]
        public void TheAccountTabOpensTheAccountPageWithTheSessionAndTheBagLinkStaysOutOfThePage()
        {
            var run = HostRun.Run("wait\ntap navigation_account\nwait\ntap https://www.store-uk.example/shoppingbag\nwait\nquit");
            Assert.Equal(0, run.ExitCode);
            Assert.Matches(@"WebView #webview url=http://127\.0\.0\.1:\d+/api/secure/account/login headers=""[^""]*myaccount\?sessionid=\w+", run.After("tap navigation_account"));
            Assert.Contains("/secure/account/myaccount?sessionid=", run.After("tap https://www.store-uk.example/shoppingbag"));
        }

        const string SignIn = "tap /api/secure/account/login?EmailOrAccountNumber=jo.shopper@example.com&Password=Autumn2026";

        // Track orders from Home: signed in, the tracking page lists the order placed at checkout in
        // the same run; signed out, the page sends the session to sign in.
        [Fact]
        public void TrackOrdersListsTheSignedInAccountsOrderAndSendsASignedOutSessionToSignIn()
        {
            var signedIn = HostRun.Run("wait\ntap Account\nwait\n" + SignIn + "\nwait\nopen https://www.store-uk.example/style/st101/101101\nwait\ntap sizeSelectButton\nwait\n"
                + "tap 10\nwait\ntap Add To Bag\nwait\ntap Bag\nwait\ntap Checkout\nwait\ntap Place order\nwait\ntap Close\nwait\ntap Home\nwait\ntap imageButton\nwait\nquit");
            Assert.Equal(0, signedIn.ExitCode);
            var tracking = signedIn.After("wait", signedIn.Output.IndexOf("> tap imageButton"));
            Assert.Contains("#tool_bar_title \"ORDER TRACKING\"", tracking);
            Assert.Matches(@"#webview url=http://127\.0\.0\.1:\d+/secure/account/MyAccount/OrderTracking ", tracking);
            Assert.Contains("text \"Order 100001\"", tracking);
            Assert.Matches("text \"Placed \\d+ \\w+ \\d{4}: Processing, total £48\\.99\"", tracking);
            Assert.Contains("text \"Linen Midi Dress, size 10, quantity 1\"", tracking);

            var signedOut = HostRun.Run("wait\ntap imageButton\nwait\nquit");
            Assert.Equal(0, signedOut.ExitCode);
            var signIn = signedOut.After("wait", signedOut.Output.IndexOf("> tap imageButton"));
            Assert.Contains("#tool_bar_title \"SIGN IN\"", signIn);
            Assert.Matches(@"#webview url=http://127\.0\.0\.1:\d+/secure/account/login ", signIn);
        }

        [Fact]
        public void AHeartOnATileListsTheItemInFavouritesFromWhereItIsRemovedOrGoesToTheBag()
        {
            // Signed in, so the list has no signed-out notice row (a blank product cell with its own Remove) above the item.
            const string favourite = "wait\ntap Account\nwait\n" + SignIn + "\nwait\ntap navigation_search\ntype searchEditText dress\nenter searchEditText\nwait\n"
                + "tap SearchResultsCollViewCellIsFavouriteButton\nwait\ntap navigation_favourites\nwait\n";
            var removing = HostRun.Run(favourite + "tap Remove\nwait\nquit");
            Assert.Equal(0, removing.ExitCode);
            var listed = removing.After("tap navigation_favourites");
            Assert.Contains("\"  (1/50)\"", listed);
            Assert.Contains("#productDescription \"Linen Midi Dress\"", listed);
            Assert.DoesNotContain("#FavouritesFooterTitle", listed);
            Assert.Contains("RecyclerView #FavouritesTableView rows=0", removing.After("tap Remove"));

            var bagging = HostRun.Run(favourite + "tap textLabelDropDown\ntap 8\ntap OK\ntap addToBagButton\nwait\ntap navigation_bag\nwait\nquit");
            Assert.Equal(0, bagging.ExitCode);
            Assert.Matches("desc=\"Linen Midi Dress, £45, Item Number 101-?101, Size 8, Quantity 1", bagging.After("tap navigation_bag"));
        }

        [Fact]
        public void SignedInTheHeartSavesTheFavouriteWithNoSignInDialogWhichSigningOutBringsBack()
        {
            var run = HostRun.Run("wait\ntap Account\nwait\n" + SignIn + "\nwait\ntap navigation_search\ntype searchEditText jeans\nenter searchEditText\nwait\n"
                + "tap SearchResultsCollViewCellIsFavouriteButton\nwait\ntap navigation_favourites\nwait\ntap Account\nwait\ntap Sign out\nwait\n"
                + "tap navigation_search\nwait\ntap SearchResultsCollViewCellIsFavouriteButton\nwait\nquit");
            Assert.Equal(0, run.ExitCode);
            var signedIn = run.Output.IndexOf("> tap SearchResultsCollViewCellIsFavouriteButton");
            Assert.DoesNotContain("Sign in to save your favourites", run.After("tap SearchResultsCollViewCellIsFavouriteButton") + run.After("wait", signedIn));
            var listed = run.After("tap navigation_favourites");
            Assert.Contains("\"  (1/50)\"", listed);
            Assert.Contains("#productDescription \"Slim Fit Jeans\"", listed);
            Assert.Contains("Sign in to save your favourites", run.After("tap SearchResultsCollViewCellIsFavouriteButton", run.Output.IndexOf("> tap Sign out")));
        }

        [Fact]
        public void APushArrivesInTheSignedInInboxWhereAMessageOpensAndASwipeDeletesIt()
        {
            var run = HostRun.Run("wait\ntap Account\nwait\n" + SignIn + "\nwait\ntap Home\nwait\npush Winter sale | Up to half price\n"
                + "push Back in stock | The Linen Midi Dress is back\ntap bellButton\nwait\ntap Back in stock\nwait\nback\nswipe Winter sale\nwait\nback\ntap bellButton\nwait\nquit");
            Assert.Equal(0, run.ExitCode);
            var inbox = run.After("wait", run.Output.IndexOf("> tap bellButton"));
            Assert.Contains("#tool_bar_title \"INBOX\"", inbox);
            Assert.Contains("#appInboxRecyclerView rows=2", inbox);
            Assert.Contains("#appInboxItemTitle \"Winter sale\"", inbox);
            var open = run.After("wait", run.Output.IndexOf("> tap Back in stock"));
            Assert.Contains("#tool_bar_title \"BACK IN STOCK\"", open);
            Assert.Contains("WebView #fragment_app_inbox_web_web_view", open);
            Assert.Contains("#appInboxRecyclerView rows=1", run.After("swipe Winter sale"));
            var again = run.After("wait", run.Output.LastIndexOf("> tap bellButton"));
            Assert.Contains("#appInboxRecyclerView rows=1", again);
            Assert.DoesNotContain("\"Winter sale\"", again);
        }

        [Fact]
        public void WithNotificationsOffTheFirstStartOffersThemAndEnablingAsksForThePermission()
        {
            var run = HostRun.Run("wait\ntap EnableNotificationButton\nwait\nquit", args: new[] { "--notifications", "off" });
            Assert.Equal(0, run.ExitCode);
            var onboarding = run.After("wait");
            Assert.Contains("== OnboardingActivity", onboarding);
            Assert.Contains("#NotNowButton \"Not Now\"", onboarding);
            var enabled = run.After("tap EnableNotificationButton");
            Assert.Contains("[permission] granted android.permission.POST_NOTIFICATIONS", enabled);
            Assert.Contains("== StartTabbedActivity", enabled);
        }

        [Fact]
        public void WithNotificationsOffTheInboxLeadsToKeepMeInTheLoopAndOnToTurningThemOnInSettings()
        {
            var run = HostRun.Run("wait\ntap NotNowButton\nwait\ntap Account\nwait\n" + SignIn + "\nwait\ntap Home\nwait\ntap bellButton\nwait\n"
                + "tap enableNotificationsButton\nwait\ntap EnableNotificationButton\nwait\nquit", args: new[] { "--notifications", "off" });
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("== StartTabbedActivity", run.After("tap NotNowButton"));
            var summary = run.After("wait", run.Output.IndexOf("> tap enableNotificationsButton"));
            Assert.Contains("KeepMeInTheLoopSummaryPage", summary);
            Assert.Contains("#EnableNotificationButton \"Enable Notifications\"", summary);
            // Switched off on the device, they are turned on in the settings, as the next page says.
            var settings = run.After("wait", run.Output.IndexOf("> tap EnableNotificationButton"));
            Assert.Contains("KeepMeInTheLoopNotificationPage", settings);
            Assert.Contains("#SettingsButton \"Open Settings\"", settings);
        }

        [Fact]
        public void HelpListsTheServersTopicsAndOpensOneWithItsSections()
        {
            var run = HostRun.Run("wait\ntap cogButton\ntap Contact Us\nwait\ntap Returns and refunds\nwait\nquit");
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("#labelName \"Delivery\"", run.After("tap Contact Us"));
            Assert.Contains("#labelName \"Gift cards and e-vouchers\"", run.After("tap Contact Us"));
            var open = run.After("tap Returns and refunds");
            Assert.Contains("ListView #listDetail rows=", open);
            Assert.Contains("#textview_help_topic_section_header", open);
        }

        // The help link opens the help centre at the address the settings give, with the
        // server's topics; a topic opens with its sections, and back returns to the topics.
        // Back again leaves the help centre, pushed on the Home tab, for Home with its
        // toolbar, and the app goes on.
        [Fact]
        public void TheHelpLinkOpensTheHelpCentreWhereATopicOpensAndBackReturnsThenLeavesForHome()
        {
            var run = HostRun.Run("wait\nopen https://www.store-uk.example/help\nwait\ntap Returns and refunds\nwait\nback\nwait\nback\nwait\n"
                + "tap navigation_search\ntype searchEditText dress\nenter searchEditText\nwait\nquit");
            Assert.Equal(0, run.ExitCode);
            string Settled(string command) => run.After("wait", run.Output.IndexOf("> " + command));
            var centre = Settled("open");
            Assert.Matches(@"WebView #webview url=http://127\.0\.0\.1:\d+/zendesk cookies=""[^""]*UKAppMode=true", centre);
            Assert.Contains("link \"Gift cards and e-vouchers\"", centre);
            var topic = Settled("tap Returns and refunds");
            Assert.Matches(@"url=http://127\.0\.0\.1:\d+/zendesk/topics/returns ", topic);
            Assert.Contains("link \"How to return\"", topic);
            Assert.Contains("link \"Refunds\"", topic);
            var back = Settled("back");
            Assert.Matches(@"url=http://127\.0\.0\.1:\d+/zendesk ", back);
            Assert.Contains("link \"Delivery\"", back);
            var home = run.After("wait", run.Output.LastIndexOf("> back"));
            Assert.Contains("ImageButton #cogButton desc=\"Settings\"", home);
            Assert.Contains("ImageView #logo desc=\"Home\"", home);
            Assert.Contains("HomepagePage", home);
            Assert.DoesNotContain("#webview ", home);
            var search = Settled("enter searchEditText");
            Assert.Contains("#tool_bar_title \"DRESS\"", search);
            Assert.Contains("\"Linen Midi Dress\"", search);
        }

        [Fact]
        public void TheStoreLocatorListsStoresNearestTheDeviceThenNearestATypedPostcodeAndShowsAStore()
        {
            var run = HostRun.Run("wait\nlocate 51.5072 -0.1276\ntap cogButton\ntap Store Locator\nwait\ntap button_list_mode\n"
                + "type searchEntry Atlantis\nenter searchEntry\nwait\ntype searchEntry LS1 4AP\nenter searchEntry\nwait\ntap Leeds Trinity\nwait\nquit");
            Assert.Equal(0, run.ExitCode);
            var titles = new System.Text.RegularExpressions.Regex("#item_storelocator_title \"([^\"]+)\"");
            string[] Order(string screen) => titles.Matches(screen).Select(m => m.Groups[1].Value).ToArray();
            var fromDevice = Order(run.After("tap button_list_mode"));
            Assert.Equal("London Oxford Street", fromDevice[0]);
            Assert.Equal("Glasgow Buchanan", fromDevice[^1]);
            // A place the geocoder does not know leaves the list as it was (the code shows no message).
            Assert.Equal(fromDevice, Order(run.After("type searchEntry LS1 4AP")));
            Assert.Equal(new[] { "Leeds Trinity", "Manchester Arndale" }, Order(run.After("enter searchEntry", run.Output.IndexOf("> type searchEntry LS1 4AP"))).Take(2));
            var store = run.After("tap Leeds Trinity");
            Assert.Contains("#storeNameText \"Leeds Trinity\"", store);
            Assert.Contains("LS1 5ER", store);
            Assert.Contains("#tvDayName \"Monday\"", store);
        }

        [Fact]
        public void AStoreTypeChosenAfterAPostcodeSearchListsItsStoresByTheirDistanceFromThePostcode()
        {
            var run = HostRun.Run("wait\nlocate 51.5072 -0.1276\ntap cogButton\ntap Store Locator\nwait\ntap button_list_mode\n"
                + "type searchEntry LS1 4AP\nenter searchEntry\nwait\ntap storeLocatorStoreTypesButton\ntap Home\ntap OK\nwait\nquit");
            Assert.Equal(0, run.ExitCode);
            var homeStores = run.After("tap OK");
            // Fosse Park and Bristol Cabot Circus, the Home stores, are 84.2 and 167.5 miles from Leeds.
            Assert.Contains("#item_storelocator_distance \"84.2 mi\"", homeStores);
            Assert.Contains("#item_storelocator_distance \"167.5 mi\"", homeStores);
        }

        static StoreSummary Store(string id, decimal lat, decimal lon) =>
            new StoreSummary { BranchId = id, Details = new StoreDetails { Latitude = lat, Longitude = lon } };

        [Fact]
        public async Task AStoreSearchFromAPlaceListsTheStoresNearestFirstAndLeavesTheDevicesOrder()
        {
            var viewModel = new StoreLocatorViewModel(new LocationDroid(null), null, null, null, null)
            {
                Stores = new List<StoreSummary> { Store("leeds", 53.80m, -1.55m), Store("london", 51.51m, -0.13m), Store("reading", 51.45m, -0.97m) }
            };

            await viewModel.CalculateDistancesFromPosition(new Position { Latitude = 51.50, Longitude = -0.12 });

            Assert.Equal(new[] { "london", "reading", "leeds" }, viewModel.SearchStores.Select(s => s.BranchId));
            Assert.InRange(viewModel.SearchStores[1].Distance, 35m, 37m);
            Assert.Equal(new[] { "leeds", "london", "reading" }, viewModel.Stores.Select(s => s.BranchId));
            Assert.True(viewModel.SearchModeActive);
        }

        [Fact]
        public async Task AnOpenedMessageLeavesTheUnreadCountAndADeletedOneStaysOutOfTheInbox()
        {
            TinyIoC.TinyIoCContainer.Current.Register<ITranslationProvider>(new TranslationProvider());
            ExponeaSDK.Models.MessageItem Push(string title) => new ExponeaSDK.Models.MessageItem
            {
                Id = Guid.NewGuid().ToString("N"),
                ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                Content = new Dictionary<string, object> { ["title"] = title, ["priority"] = "1" },
            };
            var (first, second) = (Push("Sale starts"), Push("Back in stock"));
            Exponea.ExponeaSdk.Receive(first);
            Exponea.ExponeaSdk.Receive(second);
            var inbox = new ExponeaAppInboxService(new Exponea.ExponeaSdk(), new AkavacheKeyValueStorageService());
            var messages = await inbox.GetMessagesAsync(true);
            var unread = inbox.GetUnreadPriorityMessagesCount();

            await inbox.MarkAppInboxMessageAsReadAsync(messages.Single(m => m.Id == first.Id));
            Assert.Equal(unread - 1, inbox.GetUnreadPriorityMessagesCount());

            await inbox.DeleteMessageAsync(messages.Single(m => m.Id == second.Id));
            var again = await inbox.GetMessagesAsync(true);
            Assert.DoesNotContain(again, m => m.Id == second.Id);
            Assert.True(again.Single(m => m.Id == first.Id).IsRead);
        }

        [Fact]
        public void AFavouriteIsKeptOnceForItsItemAndSizeAndGoesWhenToggledOff()
        {
            var favourites = new ShoppingListResult();
            Assert.True(favourites.AddToShoppingList(new ShoppingListItem { ItemNumber = "123456", OptionCode = "02", ListId = 101 }));
            Assert.False(favourites.AddToShoppingList(new ShoppingListItem { ItemNumber = "123-456", OptionCode = "02", ListId = 101 }));
            Assert.True(favourites.AddToShoppingList(new ShoppingListItem { ItemNumber = "123456", OptionCode = "03", ListId = 101 }));

            Assert.NotNull(favourites.RemoveToShoppingList("123-456", "02", 101));
            Assert.Null(favourites.RemoveToShoppingList("123456", "02", 101));
            Assert.Equal(new[] { "03" }, favourites.ShoppingListItems.Select(i => i.OptionCode));
        }

        // The international tracking address keeps the port of the hand-over's address (a server of
        // this machine), as the UK one does, with its host rewrite, country and language: those of
        // the country the brand serves for Ireland.
        [Fact]
        public void TheInternationalTrackingAddressKeepsThePortOfTheHandOversAddress()
        {
            var settings = System.Reflection.DispatchProxy.Create<AlmeTix.Shared.Providers.Interfaces.IAppSettingsProvider, CollectInStoreViewModelTests.FakeProxy>();
            ((CollectInStoreViewModelTests.FakeProxy)(object)settings).Handler = (name, args) => false;
            var country = new NorvaVio.Shared.Providers.CountryProvider(null).GetDefaultCountry("ie", "en");
            var session = System.Reflection.DispatchProxy.Create<IClientSession, CollectInStoreViewModelTests.FakeProxy>();
            ((CollectInStoreViewModelTests.FakeProxy)(object)session).Handler = (name, args) => name == "get_Country" ? country : settings;
            Assert.Equal("http://account-127.0.0.1:5080/IE/en/MyAccount/OrderTracking",
                AlmeTix.Shared.Extensions.IClientSessionExtensions.GetInternationalOrderTrackingUrl(session, new Uri("http://127.0.0.1:5080/api/secure/account/myaccount?sessionid=1"), "MyAccount/OrderTracking"));
        }
    }
}
