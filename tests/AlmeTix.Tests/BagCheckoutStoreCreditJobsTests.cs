using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Services.Interfaces;
using TelmeZo.Providers;
using TelmeZo.ViewModels;
using TelmeZo.ViewModels.Braritra;
using TinyMessenger;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Order;
using Xunit;

namespace AlmeTix.Tests
{
    /// <summary>
    /// The shopping bag, the checkout hand-over and the store credit account: the jobs
    /// run in the host, then the rules they rest on.
    /// </summary>
    public class BagCheckoutStoreCreditJobsTests
    {
        const string AddDressToBag = "open https://www.store-uk.example/style/st101/101101\nwait\ntap sizeSelectButton\nwait\ntap 10\nwait\ntap Add To Bag\nwait\ntap Bag\nwait\n";

        // The dress added in size 10 is in the bag with the server's total (price and delivery);
        // three of it change the line and the total; removing it empties the bag.
        [Fact]
        public void TheBagShowsTheAddedItemChangesItsQuantityAndEmptiesOnRemove()
        {
            var run = HostRun.Run(AddDressToBag + "tap Edit\ntap SelectQuantityButton\ntap 3\ntap OK\nwait\ntap Done\nwait\ntap Edit\ntap RemoveItemTextView\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var bag = run.After("tap Bag");
            Assert.Matches("desc=\"Linen Midi Dress, £45, Item Number 101-?101, Size 10, Quantity 1, In Stock\"", bag);
            Assert.Contains("#shopping_bag_phone_order_total_value_text_view \"£48.99\"", bag);
            var three = run.After("tap Done");
            Assert.Contains("#SelectedQuantityTextView \"3\"", three);
            Assert.Contains("#shopping_bag_phone_order_total_value_text_view \"£138.99\"", three);
            Assert.Contains("#shopping_bag_phone_your_bag_empty_text_view \"Your bag is empty\"", run.After("tap RemoveItemTextView"));
        }

        // Checkout hands the app's session to the checkout web page, with the hand-over's headers;
        // the page's "Place order" completes the order and the bag behind it is refreshed empty.
        [Fact]
        public void CheckoutOpensTheCheckoutPageWithTheSessionAndPlacesTheOrder()
        {
            var run = HostRun.Run(AddDressToBag + "tap Checkout\nwait\ntap Place order\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var checkout = run.After("tap Checkout");
            Assert.Contains("#tv_page_title \"Checkout\"", checkout);
            Assert.Matches("#webview url=http://127\\.0\\.0\\.1:\\d+/api/secure/checkout/delivery\\?sessionid=[0-9a-f]{32} headers=\"[^\"]*Location: http://127", checkout);
            Assert.Contains("link \"Place order\"", checkout);
            var placed = run.After("wait", run.Output.IndexOf("> tap Place order"));
            Assert.Contains("/api/secure/checkout/complete?sessionid=", placed);
            Assert.Contains("#shopping_bag_phone_your_bag_empty_text_view \"Your bag is empty\"", placed);
        }

        const string SignIn = "tap /api/secure/account/login?EmailOrAccountNumber=jo.shopper@example.com&Password=Autumn2026";

        // The account tab hands the session to the account pages, which send a signed-out session
        // to sign in; the sign-in (the form's GET) leads to my account, and the tab keeps it.
        [Fact]
        public void SigningInOnTheAccountPagesShowsMyAccount()
        {
            var run = HostRun.Run("wait\ntap Account\nwait\n" + SignIn + "\nwait\ntap Home\nwait\ntap Account\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var signIn = run.After("tap Account");
            Assert.Contains("#tool_bar_title \"SIGN IN\"", signIn);
            Assert.Matches("#webview url=http://127\\.0\\.0\\.1:\\d+/api/secure/account/login headers=\"[^\"]*sessionid=[0-9a-f]{32}\" cookies=\"NextSessionId=", signIn);
            var account = run.After(SignIn);
            Assert.Contains("#tool_bar_title \"MY ACCOUNT\"", account);
            Assert.Matches("#webview url=http://127\\.0\\.0\\.1:\\d+/api/secure/account/myaccount cookies", account);
            Assert.Contains("/api/secure/account/myaccount cookies", run.After("tap Account", run.Output.IndexOf("> tap Home")));
        }

        // The card button asks to enable the card; yes opens the credit account's web sign-in, whose
        // details (the form's GET) lead to the check's result and a new PIN, given twice, then the
        // card with the server's available credit. The card takes the PIN entry's place on the back
        // stack, so Back does not bring the PIN setup back. The next start asks for the PIN: a wrong
        // one shows the mismatch, the right one signs in again and shows the card.
        [Fact]
        public void TheStoreCreditCardIsEnabledWithAPinAndShowsTheAvailableCredit()
        {
            const string pin = "tap 2\ntap 4\ntap 6\ntap 8\nwait\n";
            var enabling = HostRun.Run("wait\ntap brariTraButton\ntap Yes\nwait\n"
                + "tap /api/secure/account/myaccount/braritra/signin?EmailOrAccountNumber=jo.shopper@example.com&Password=Autumn2026\nwait\n" + pin + pin + "back\nwait\nquit");

            Assert.Equal(0, enabling.ExitCode);
            Assert.Contains("== dialog \"Would you like to enable your card?\"", enabling.After("tap brariTraButton"));
            Assert.Matches("#webfragment_webview url=http://127\\.0\\.0\\.1:\\d+/api/secure/account/myaccount/braritra/signin ", enabling.After("tap Yes"));
            Assert.Contains("#title_label \"Create a PIN for fast & secure\\naccess to your braritra card\"", enabling.After("wait", enabling.Output.IndexOf("> tap /api")));
            var card = enabling.After("wait", enabling.Output.LastIndexOf("> tap 8"));
            Assert.Contains("#availableCreditValueTextView \"£1,234.50\"", card);
            Assert.Contains("#cardNumberValueTextView \"6334 5800 1234 5678\"", card);
            var afterBack = enabling.After("wait", enabling.Output.IndexOf("> back"));
            Assert.DoesNotContain("PIN SETUP", afterBack);
            Assert.DoesNotContain("#availableCreditValueTextView", afterBack);

            var signingIn = HostRun.Run("wait\ntap brariTraButton\nwait\ntap 1\ntap 3\ntap 5\ntap 7\nwait\n" + pin + "quit", enabling.Data);
            Assert.Equal(0, signingIn.ExitCode);
            Assert.Contains("#title_label \"PIN does not match,\\nplease try again\"", signingIn.After("wait", signingIn.Output.IndexOf("> tap 7")));
            Assert.Contains("#availableCreditValueTextView \"£1,234.50\"", signingIn.Output.Substring(signingIn.Output.LastIndexOf("> wait")));
        }

        // The storefront's e-voucher opens its product page: the design selector lists the designs,
        // the value is chosen, the recipient details take an address only once it is well formed,
        // and their Add To Bag puts the voucher in the bag at the value's price.
        [Fact]
        public void AnEvoucherIsDesignedValuedAddressedAndAddedToTheBag()
        {
            var run = HostRun.Run("wait\ntap The Women's Edit\nwait\ntap E-Gift Vouchers\nwait\ntap Celebrate\nwait\nback\ntype Picker 25\ntap Recipient Details\nwait\n"
                + "type \"Your Name\" Sam\ntype \"Recipient Name\" Alex\ntype \"e.g. sample@fabrikam.example\" alex@example\n"
                + "type \"e.g. sample@fabrikam.example\" alex@example.com\ntap ConfirmButton\nwait\ntap Bag\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var design = run.After("wait", run.Output.IndexOf("> tap Celebrate"));
            Assert.Contains("EvoucherDesignSelectorPage #Page\n        Label \"Choose Design\"\n        CollectionView items=2", design);
            Assert.Contains("Label #Price \"£25.00\"", run.After("type Picker 25"));
            Assert.Contains("Button #ConfirmButton \"Add To Bag\" disabled", run.After("type \"e.g. sample@fabrikam.example\" alex@example"));
            Assert.DoesNotContain("disabled", run.After("type \"e.g. sample@fabrikam.example\" alex@example.com").Split("#ConfirmButton")[1].Split('\n')[0]);
            var bag = run.After("wait", run.Output.IndexOf("> tap Bag"));
            Assert.Contains("#GiftCardItemTitle \"E-Gift Voucher - Celebrate\"", bag);
            Assert.Contains("#GiftCardItemPrice \"£25\"", bag);
        }

        // The storefront's gift card: its value, the recipient's address (Continue waits for a full
        // one), then the delivery, whose Add To Bag puts the card in the bag.
        [Fact]
        public void AGiftCardIsAddressedGivenItsDeliveryAndAddedToTheBag()
        {
            var run = HostRun.Run("wait\ntap The Women's Edit\nwait\ntap Gift Cards\nwait\ntype ValueOptionPicker Any amount\ntap Enter Recipient Details\nwait\n"
                + "type \"First Name\" Jo\ntype \"Last Name\" Shopper\ntype Postcode AB1 2CD\ntap Enter address manually\ntype \"Address Line 1\" 12 High Street\ntype Town/City Leeds\n"
                + "type County West Yorkshire\ntap Continue\nwait\ntap Select Delivery Date\nwait\ntap ConfirmButton\nwait\ntap Bag\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("Button \"Continue\" disabled", run.After("type Town/City Leeds"));
            Assert.Contains("Label \"12 High Street\"", run.After("wait", run.Output.IndexOf("> tap Continue")));
            Assert.Contains("Label \"Standard delivery, 3 to 5 working days\"", run.After("wait", run.Output.IndexOf("> tap Select Delivery Date")));
            var bag = run.After("wait", run.Output.IndexOf("> tap Bag"));
            Assert.Contains("#ProductImageView desc=\"Gift Card\"", bag);
            Assert.Contains("#SelectedSizeTextView \"Any amount\"", bag);
        }

        // The size selector's Stock Check & Reserve takes a postcode: the stores near it with the
        // chosen size in stock are listed; a postcode the shop does not know lists none, with the
        // page's message.
        [Fact]
        public void CollectInStoreListsNearbyStoresWithTheSizeInStockAndSaysWhenThereAreNone()
        {
            var run = HostRun.Run("wait\nopen https://www.store-uk.example/style/st101/101101\nwait\ntap sizeSelectButton\nwait\ntap 10\nwait\ntap Stock Check & Reserve\nwait\n"
                + "type EnterPostcodeOrLocationEntry LS1 4AP\nenter EnterPostcodeOrLocationEntry\nwait\ntype EnterPostcodeOrLocationEntry ZZ9 9ZZ\nenter EnterPostcodeOrLocationEntry\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            var leeds = run.After("wait", run.Output.IndexOf("> enter"));
            Assert.Contains("Label \"Stores near LS1 4AP with stock availability of Linen Midi Dress, Size 10\"", leeds);
            Assert.Matches("Label \"Leeds Trinity\"\n\\s+Label #InStockLabel \"In Stock\"", leeds);
            Assert.Contains("Label \"0.40 Miles\"", leeds);
            Assert.Contains("Label \"This item is not available in any stores local to you\"", run.After("wait", run.Output.LastIndexOf("> enter")));
        }

        [Fact]
        public void BagTotalsAddEachLineTimesItsQuantityAndEachLineOffersUpToItsMaximum()
        {
            TinyIoC.TinyIoCContainer.Current.Register<ITranslationProvider>(new TranslationProvider());
            var vm = ActivatorUtilities.CreateInstance<ShoppingBagViewModel>(new ShoppingBagViewModelTests.Services());
            vm.SessionBag = new SessionBag
            {
                Items = new List<MobileShoppingBagItem>
                {
                    new MobileShoppingBagItem { ItemID = 1, ItemNumber = "111", Price = "10.50", OriginalPrice = "12", Quantity = 2, MaxQuantity = 3 },
                    new MobileShoppingBagItem { ItemID = 2, ItemNumber = "222", Price = "30", OriginalPrice = "30", Quantity = 1, MaxQuantity = 10 },
                }
            };

            Assert.Equal(51.0, vm.TotalBagItemsPrice);
            Assert.Equal(54.0, vm.TotalBagItemsOriginalPrice);
            Assert.True(vm.IsMarkdownItem);
            Assert.Equal(new[] { 1, 2, 3 }, vm.BagItems[0].AvailableQuantities);
            Assert.Equal(10, vm.BagItems[1].AvailableQuantities.Max());
        }

        [Fact]
        public void AnEvoucherNeedsSenderRecipientAndAWellFormedRecipientEmail()
        {
            var vm = new EvoucherDetailsSelectorViewModel(Fake<IAppValueProvider>(), Fake<IStringProvider>()) { SenderName = "Sam", RecipientName = "Alex" };
            Assert.False(vm.ConfirmButtonEnabled);

            vm.RecipientEmail = "alex@example";
            Assert.False(vm.RecipientEmailValid);
            Assert.False(vm.ConfirmCommand.CanExecute(null));

            vm.RecipientEmail = "alex@example.com";
            Assert.True(vm.ConfirmCommand.CanExecute(null));
            vm.RecipientName = " ";
            Assert.False(vm.ConfirmButtonEnabled);
        }

        [Fact]
        public async Task AWrongPinShowsTheMismatchAndTheFifthLocksTheSignIn()
        {
            var keychain = Fake<IKeychainService>((name, args) => args.Length == 1 && (string)args[0] == "2468" ? Tuple.Create("jo.shopper@example.com", "Autumn2026") : null);
            var vm = new BrariTraPinEntryViewModel(Fake<IClientSession>(), new TinyMessengerHub(), keychain, Fake<IHapticFeedbackService>())
            {
                PresentationStyle = PinEntryPresentationStyle.SignIn
            };

            await vm.SetPinEntry("1357");

            Assert.True(vm.PinMatchFailed);
            Assert.Equal(BrariTraPinEntryViewModel.PinMatchFailMessage, vm.Message);
            Assert.Equal(string.Empty, vm.PinEntry);
            Assert.False(vm.MaxFailedAttemptsReached);
            for (var i = 0; i < 4; i++)
                await vm.SetPinEntry("1357");
            Assert.True(vm.MaxFailedAttemptsReached);
        }

        static T Fake<T>(Func<string, object[], object> handler = null)
        {
            var fake = DispatchProxy.Create<T, CollectInStoreViewModelTests.FakeProxy>();
            ((CollectInStoreViewModelTests.FakeProxy)(object)fake).Handler = handler == null ? null : (name, args) => name.StartsWith("GetUsernamePassword") ? handler(name, args) : null;
            return fake;
        }
    }
}
