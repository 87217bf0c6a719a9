/*
 * Turns messenger-hub messages into screens on the tabbed start activity: help and web pages,
 * sizing guides, BrariTra account pages, size, colour, gift-card and e-voucher selectors, video,
 * zoom and find-similar pages. Most handlers build a view model off the UI thread, then use
 * RunOnUiThread to push a fragment with Navigate or to show an AnimatedDialog over
 * SupportFragmentManager. Dialog view models get a platform listener that holds the dialog's
 * ClosePopup, so the shared view model can dismiss its own popup. Several handlers return early,
 * showing nothing, when a feature flag is off or the message lacks the product context the
 * selector needs. The BrariTra handlers call PopBraritraFragments before pushing a new BrariTra
 * page, so earlier pages from that flow leave the stack first.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using ExponeaSDK.Models;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Home;
using Next.Droid.Fragments.BrariTra;
using Next.Droid.Fragments.SearchResults;
using Next.Droid.Fragments.Web;
using Next.Droid.Platform.Dialog;
using Next.Droid.Platform.Dialogs;
using Next.Droid.UIControllers;
using TelmeZo.Messages;
using TelmeZo.Messages.Braritra;
using TelmeZo.Services.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Reactive.Linq;
using Android.Webkit;
using System.Collections.Generic;
using Android.Widget;
using Next.Droid.Fragments;
using Next.Droid.Fragments.ProductPage;
using Newtonsoft.Json;
using TelmeZo.Infrastructure;
using System.Threading.Tasks;
using System.Linq;
using AlmeTix.Shared.Controls;
using Prisatix.Xamarin.Abstraction;
using ZXing;
using Object = Java.Lang.Object;
using Google.Android.Material.Navigation;
using Xamarin.Android.Net;
using Next.Droid.Fragments.International;
using AlmeTix.Shared.Services.Order;
using Android.Text;
using Android.Widget;
using static Xamarin.Forms.Application;
using AlmeTix.Shared.Enumerations;
using NorvaVio.Shared;
using AlmeTix.Android.Services;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.SizingGuide;
using System.Globalization;
using AlmeTix.Shared.Messages.International;
using MyAccountMessage = AlmeTix.Shared.Messages.MyAccountMessage;
using Android.Runtime;
using AlmeTix.Shared.Messages;
using System.Threading.Tasks;
using System.Linq;
using AlmeTix.Shared;
using AlmeTix.Shared.ViewModels;
using static Android.Views.View;
using Next.Droid.Fragments.ProductPage;
using AlmeTix.Android;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.SizingGuide;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers;
using Next.Droid.FindSimilar;
using AlmeTix.Android.GiftCards;
using AlmeTix.Android.Evouchers;
using AlmeTix.Android.VideoInApp;
using AlmeTix.Android.ColorPopup;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SizeSelection;
using AlmeTix.Shared.SizeSelector;
using AlmeTix.Shared.VideoInApp;
using Xamarin.Essentials;
using AlmeTix.Shared.VisualSearch;
using Fragment = AndroidX.Fragment.App.Fragment;
using Next.Droid.Fragments.SizingGuide;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace Next.Droid.Activities.Start
{
    public partial class StartTabbedActivity : StartBaseActivity, IOnClickListener, NavigationBarView.IOnItemSelectedListener
    {
        private void ZendeskMessageReceived(ZendeskHelpPageSelectedMessage message)
        {
            // Messages can arrive on any thread, so the fragment is built and navigated on the UI
            // thread.
            RunOnUiThread(() =>
            {
                // An empty or null Url in the message falls back to the provider's default Zendesk
                // address, so a bare help-page request still opens a page.
                var zendeskFragment = new ZendeskWebFragment(
                    string.IsNullOrEmpty(message.Url) ? _zendeskUrlProvider.GetZendeskUrl() : message.Url,
                    null,
                    new AlmeTix.Android.WebViewClients.ZendeskWebViewClient()
                );

                // Closing a full-screen help page goes through back navigation. One pushed on a tab
                // is popped off that tab like any other pushed fragment: the tab's back would hand
                // it to the page again, which closes it again.
                zendeskFragment.CloseCallback += () =>
                {
                    if (message.FullScreen)
                    {
                        OnBackPressed();
                    }
                    else
                    {
                        _activeFragmentNavigationController.PopFragment();
                    }
                };

                // The same FullScreen flag sets how the fragment lays itself out, how Navigate
                // places it and which close path the callback above takes, so the three always
                // agree.
                zendeskFragment.IsFullScreen = message.FullScreen;              

                // Pushed with back-stack entry and no tag; the last argument makes it full screen
                // when the message asks for that.
                Navigate(zendeskFragment, true, false, null, message.FullScreen);
            });
        }

        public void LaunchLinkExternally(string url) {
            if(!url.StartsWith("http")){
                string domain = _clientSession.AppConfig.WebRootUrl;
                url = $"{domain}{url}";
            }


            var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);        
            // Cancel has no handler body; the builder's default dismissal just closes the dialog.
            dialog.SetNegativeButton(Resource.String.cancel, (sender, e) => {
            });
            dialog.SetPositiveButton(Resource.String.okay, (sender, e) => {
                // The url is opened by whatever app handles ACTION_VIEW for it; if none is
                // installed, StartActivity throws ActivityNotFoundException, which is caught and
                // shown as a translated toast instead of crashing.
                try {
                    var intent = new Intent(Intent.ActionView, Uri.Parse(url));
                    StartActivity(intent);
                } catch (ActivityNotFoundException) {
                    Toast.MakeText(this, _translationProvider.Translate("No application can handle this request. Please install a web browser."), ToastLength.Short).Show();
                }                    
 
            });    
            dialog.SetTitle(Resource.String.DialogTitleLeaveShop);       
            dialog.SetMessage(Resource.String.DialogMessageLeaveShop);       
            dialog.Show(); 
        }

        /// <summary>
        /// Every StartActivityForResult on this activity passes through here, including the country
        /// selector launch below. A null intent is swapped for an empty one so the base call always
        /// has an intent.
        /// </summary>
        public override void StartActivityForResult(Intent intent, int requestCode)
        {
            if (intent is null)
            {
                intent = new Intent();
            }

            try
            {
                base.StartActivityForResult(intent, requestCode);
            }
            catch (ActivityNotFoundException)
            {
                // When no activity can handle the intent, a HomeMessage is published instead of
                // letting the exception escape.
                MessengerHub.PublishAsync(new HomeMessage());
            }
        }

        /// <summary>
        /// The message's view model is stored before the UI work so later size-selector code can
        /// read it. The visibility value picks the route: ShowBoth tries the new guide and falls
        /// back to the legacy one, ShowLegacy goes straight to the legacy one, and ShowNewDesign
        /// tries the new guide and shows its error state on failure. Any other value opens nothing,
        /// but the navigation bar selection is still cleared.
        /// </summary>
        protected void SizingGuideSelectedMessageReceived(SizingGuideSelectedMessage message)
        {
            _sizeSelectorViewModel = message.ViewModel;
            RunOnUiThread(() =>
            {
                switch (message.Visibility)
                {
                    case SizingGuideVisibility.ShowBoth:
                        LaunchNewFallbackToLegacy(message);
                        break;
                    case SizingGuideVisibility.ShowLegacy:
                        LaunchLegacySizingGuide(message);
                        break;
                    case SizingGuideVisibility.ShowNewDesign:
                        LaunchNewFallbackToError(message);
                        break;
                }

                _navigationBarFragment?.ClearSelection();
            });
        }

        /// <summary>
        /// A null result or one with Valid false sets the error flag: null gives result?.Valid ==
        /// null, ?? false gives false, and the negation passes true. So this path always opens the
        /// new-design fragment, in its error form when the fetch gave nothing usable.
        /// </summary>
        private async void LaunchNewFallbackToError(SizingGuideSelectedMessage message)
        {
            AlmeTix.Shared.Models.SizeGuide.SizingGuide result = await FetchSizingGuide(message);
            LaunchNewSizingGuide(result, message.ItemCode, !(result?.Valid ?? false));
        }

        private async Task<AlmeTix.Shared.Models.SizeGuide.SizingGuide> FetchSizingGuide(SizingGuideSelectedMessage message) => await _catalogueService.GetSizingGuide(message.ItemCode);

        /// <summary>
        /// Either a CMS storefront help page with page id "sizeguide" is requested by message, or a
        /// full-screen web fragment is shown in an animated popup. Analytics record an open on both
        /// branches.
        /// </summary>
        private void LaunchLegacySizingGuide(SizingGuideSelectedMessage obj)
        {
            if (_valueProvider.UseSizingGuideStorefrontFallback)
            {
                MessengerHub.PublishAsync(new CMSStorefrontSelectedMessage()
                {
                    PageId = "sizeguide",
                    IsHelpPage = true
                });
            }
            else
            {
                // The fragment is kept in a field, and its close callback closes the dialog that
                // wraps it, so closing from inside the page dismisses the popup.
                _sizingGuideWebFragment = _serviceProvider.Construct<PhoneSizingGuideWebFragment>();
                _sizingGuideWebFragment.IsFullScreen = true;
                _sizingGuideWebFragment.ViewModel.TargetDept = obj.TargetDept;

                var sizingGuideDialog = new AnimatedDialog(_sizingGuideWebFragment);
                _sizingGuideWebFragment.CloseCallback = () =>
                {
                    sizingGuideDialog.ClosePopup();
                };

                // The "SelectSizeGuidePopup" tag names the dialog in the support fragment manager.
                sizingGuideDialog.Show(SupportFragmentManager, "SelectSizeGuidePopup");
            }

            SizingGuideAnalytics.TrackSizeGuideOpen(_analyticsService);
        }

        /// <summary>
        /// The factory chooses the fragment from the fetched guide, the item number and the error
        /// flag. It is pushed full screen under the "PhoneSizingGuideFragment" tag, and only then
        /// is the loading spinner taken out of the overlay layout.
        /// </summary>
        private void LaunchNewSizingGuide(AlmeTix.Shared.Models.SizeGuide.SizingGuide result, string itemNumber, bool error = false)
        {
            var sizingGuideFragment = _sizingGuideFragmentFactory.GetSizingGuideFragment(result, itemNumber, error);
            Navigate(sizingGuideFragment, true, false, "PhoneSizingGuideFragment", true);

            _overlayLayout.RemoveView(_nextLoadingSpinner);
            SizingGuideAnalytics.TrackSizeGuideOpen(_analyticsService);
        }

        /// <summary>
        /// Unlike the error-fallback path, an invalid or null guide here opens the legacy guide, so
        /// the user still sees a guide whenever the legacy route can show one.
        /// </summary>
        private async void LaunchNewFallbackToLegacy(SizingGuideSelectedMessage message)
        {
            AlmeTix.Shared.Models.SizeGuide.SizingGuide result = await _catalogueService.GetSizingGuide(message.ItemCode);
            if (result?.Valid ?? false)
            {
                LaunchNewSizingGuide(result, message.ItemCode);
            }
            else
            {
                LaunchLegacySizingGuide(message);
            }
        }

        /// <summary>
        /// The notification is added through the tracking service resolved from the shared IoC
        /// container. AddNotificationResultMessage is published only when that task finished
        /// without a fault and carries both the service's result and the original message; a
        /// faulted call publishes nothing.
        /// </summary>
        protected virtual void AddNotificationMessageReceived(AddNotificationMessage msg)
        {
            TaskRunner.RunSafe(AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.SupportProviders.Interfaces.ITrackingService>().AddNotification(msg.NotificationMessage).ContinueWith(res =>
            {
                if (res.IsCompleted && !res.IsFaulted)
                {
                    MessengerHub.PublishAsync(new AddNotificationResultMessage(res.Result, msg));
                }
            })).ConfigureAwait(false);
        }

        #region BrariTra lib for Android 
        protected void InitBrariTraMessageReceived(InitiateBrariTraMessage message)
        {
            // Nothing happens while the "BrariTra" feature is inactive.
            if (_featureService.IsFeatureActive("BrariTra"))
            {
                RunOnUiThread(() =>
                {
                    // Popping previously loaded Braritra webview fragments when Initiate Braritra Message is broadcasted
                    PopBraritraFragments();

                    // The web view opens in the account tab under the tag the pop above looks for.
                    var fragment = new BrariTraWebFragment
                    {
                        TargetUrl = message.TargetURL,
                        InitRequired = message.InitRequired
                    };
                    Navigate(fragment, addToBackStack: true, tag: "BraritraWebViewFragment", targetTab: ValvaVexTab.MyAccount);
                });
            }
        }


        /// <summary>
        /// The tooltip is requested only when exactly three fragments are attached and one of them
        /// carries the HomeFragment tag; any other count, or no home fragment, leaves the tooltip
        /// hidden.
        /// </summary>
        public void ShowBrariTraToolTip()
        {
            if (SupportFragmentManager.Fragments.Count == 3)
            {
                if (SupportFragmentManager.Fragments.Any(x => x.Tag == nameof(HomeFragment)))
                {
                    _toolbarController.ShowBrariTraToolTip();
                }
            }
        }

        /// <summary>
        /// Only the topmost attached fragment is checked. If it is a BrariTraWebFragment, the new
        /// url loads into its existing web view instead of pushing a new page; otherwise the
        /// message is ignored.
        /// </summary>
        protected void BrariTraMyAccountMessageReceived(BrariTraMyAccountMessage message)
        {
            RunOnUiThread(() =>
            {
                var fragment = SupportFragmentManager.Fragments?.LastOrDefault();
                if (fragment is BrariTraWebFragment webFragment)
                {
                    webFragment.WebView?.LoadUrl(message.TargetUrl);
                }
            });

        }

        /// <summary>
        /// Feature-gated like the BrariTra init handler. The credentials in the message come first;
        /// only when the message's username is null or empty does the keychain pair fill them, with
        /// Item1 as username and Item2 as password. If the keychain returns null, the message's
        /// values stay.
        /// </summary>
        protected void PinEntryMessageReceived(PinEntryMessage message)
        {
            if (_featureService.IsFeatureActive("BrariTra"))
            {
                RunOnUiThread(() =>
                {
                    var fragment = new PinFragment();
                    fragment.ViewModel.PresentationStyle = message.PresentationStyle;
                    fragment.ViewModel.Username = message.Username;
                    fragment.ViewModel.Password = message.Password;

                    if (string.IsNullOrEmpty(message.Username))
                    {
                        var loginDetails = KeychainService.GetUsernamePasswordFromKeychain();

                        if (loginDetails != null)
                        {
                            fragment.ViewModel.Username = loginDetails.Item1;
                            fragment.ViewModel.Password = loginDetails.Item2;
                        }
                    }

                    // Earlier BrariTra pages are popped before the PIN page is pushed full screen
                    // under "BraritraPinFragment", so the PIN screen does not sit on top of an old
                    // BrariTra flow.
                    PopBraritraFragments();
                    Navigate(fragment, true, false, "BraritraPinFragment", true);
                });
            }

        }

        /// <summary>
        /// Not feature-gated: the whole result message is handed to the fragment's view model and
        /// shown full screen under "BraritraExperianFragment".
        /// </summary>
        protected void ExperianResultMessageReceived(ExperianResultMessage message)
        {
            RunOnUiThread(() =>
            {
                var fragment = new ExperianFragment();
                fragment.ViewModel.ExperianRes = message;
                Navigate(fragment, true, false, "BraritraExperianFragment", true);
            });
        }

        /// <summary>
        /// The keychain hard sign-out finishes before BrariTra pages are popped. When the device
        /// reports internet access, an InitiateBrariTraMessage for the sign-in path is published,
        /// which InitBrariTraMessageReceived above turns into a fresh web page on the account tab;
        /// offline, the flow just ends with the pages removed.
        /// </summary>
        protected async void SignOutMessageReceived(SignoutMessage message)
        {
            await KeychainService?.HardSignOut(true);
            PopBraritraFragments();

            if (_essentials.GetNetworkAccess() == NetworkAccess.Internet)
            {
                MessengerHub.PublishAsync(new InitiateBrariTraMessage() { TargetURL = "secure/account/myaccount/braritra/signin", ExistingNPCustomer = true });
            }
        }
        #endregion

        private void SelectedCountryInfoMessageReceived(SelectedCountryInfoMessage obj)
        {
            // Goes through the StartActivityForResult override above, so a missing activity
            // publishes HomeMessage instead of throwing. The extra marks the selector as opened by
            // the user.
            StartActivityForResult(new Intent(this, typeof(CountrySelectActivity)).PutExtra("userInitiatedSelector", true), 117);
        }

        private void ShowReviewMessageReceived(ReviewMessage showReview)
        {
            RunOnUiThread(() =>
            {                
                // The nav data dictionary is built once and used twice: to initialise the view
                // model and to read the product description back out by ProductDescNavKey for the
                // fragment.
                ProductReviewViewModel productReviewViewModel = AlmeTix.Shared.Ioc.Default.Construct<ProductReviewViewModel>();
                Dictionary<string, string> reviewNavData = ProductReviewViewModel.GetNavData(showReview.ReviewResponse, showReview.ProductId, showReview.ProductDescription);
                productReviewViewModel.Init(reviewNavData);             

                var productReviewPhoneFragment = AlmeTix.Shared.Ioc.Default.Construct<ProductReviewPhoneFragment>();
                productReviewPhoneFragment.ViewModel = productReviewViewModel;
                productReviewPhoneFragment.ProductDescription = reviewNavData[ProductReviewViewModel.ProductDescNavKey];

                // Pushed with back-stack entry, no tag and not full screen.
                Navigate(productReviewPhoneFragment, true, false, null, false);
            });          
        }

        /// <summary>
        /// Message handlers return void, so the async work runs fire-and-forget.
        /// </summary>
        private void OrderTrackingMessageReceived(OrderTrackingMessage message)
        {
            OrderTrackingMessageReceivedAsync(message).FireAndForget();
        }

        private async Task OrderTrackingMessageReceivedAsync(OrderTrackingMessage message)
        {
            // The transferred session is stored before the target url is set and the account page
            // is requested, so both later steps run after the redirect data is in place.
            _redirectData = await TransferSessionRequest();
            SetTargetUrlForOrderTracking();
            // A default instruction value is passed, so the account handler gets no specific
            // instruction beyond the target url set above.
            MyAccountMessageReceived(new MyAccountMessage(default(MyAccountMessageInstruction)));
        }

        private void LaunchSizeSelectorReceived(LaunchSizeSelectorMessage sizeSelectorMessage)
        {
            // The newer tray is used when collect-in-store is active and the item is available for
            // it, or whenever the out-of-stock find-similar feature is active. For example, with
            // CollectInStore on, the item not available for it and the find-similar flag off, the
            // older dialog below is used.
            if ((_featureService.IsFeatureActive("CollectInStore") && sizeSelectorMessage.IsAvailableForCollectInStore) ||
                _featureService.IsFeatureActive("SizeSelectorOutOfStockFindSimilar"))
            {
                LaunchUpdatedSizeSelectionTray(sizeSelectorMessage);
                return;
            }

            SizeSelectorViewModel sizeSelectorViewModel = _serviceProvider.Construct<SizeSelectorViewModel>();
            sizeSelectorViewModel.SendEventToAnalyticsOfOpenedSizeSelector(sizeSelectorMessage.IsSideAddToBagClicked);
            sizeSelectorViewModel.ShouldImmediatelyUpdateSize = sizeSelectorMessage.ShouldImmediatelyUpdateSize;
            // Gift cards are detected by the category "Giftcard" in any letter case; a null
            // category counts as not a gift card.
            var giftCard = sizeSelectorMessage.ItemCategory?.Equals("Giftcard", System.StringComparison.OrdinalIgnoreCase) ?? false;

            // Product-list options take priority over a product page view model. With neither, the
            // method returns and no selector appears.
            if (sizeSelectorMessage.ProductItemInfoOptions is { } productItemInfoOptions)
            {
                sizeSelectorViewModel.LoadProduct(
                    productItemInfoOptions.IsSaleEventItem,
                    productItemInfoOptions.Options,
                    productItemInfoOptions.ActiveOption,
                    productItemInfoOptions.RawItemNumber,
                    null,
                    sizeSelectorViewModel.ShouldShowSizingGuideElement(sizeSelectorMessage.HasSizeGuide),
                    giftCard,
                    productItemInfoOptions.IsPremiumBrand ?? false);
            }
            else if (sizeSelectorMessage.ProductPageDetailsViewModel is { } pdp)
            {
                sizeSelectorViewModel.LoadProduct(
                    false,
                    pdp.ActiveOptions,
                    pdp.ActiveOption,
                    pdp.ItemNumber,
                    pdp.ClearanceItemInfoItem,
                    pdp.ShouldShowSizingGuideElement(),
                    giftCard,
                    false);
            }
            else
            {
                return;
            }

            // The catalogue method is passed in, not called, so the view model decides whether a
            // sizing guide fetch is needed.
            sizeSelectorViewModel.GetSizingGuideIfNeeded(_catalogueService.GetSizingGuide);

            RunOnUiThread(() =>
            {
                var fragment = _fragmentProvider.Value.CreateFragment(sizeSelectorViewModel, this);
                // A null fragment from the provider means no dialog is shown.
                if (fragment is not null)
                {
                    var selectSizeFragment = new SelectSizeDialog(sizeSelectorViewModel, fragment, sizeSelectorMessage);
                    selectSizeFragment.Show(SupportFragmentManager, "SelectSizePopup");
                    // The dialog becomes the view model's listener only after it is shown.
                    sizeSelectorViewModel.SizeSelectorListener = selectSizeFragment;
                }
            });
        }

        /// <summary>
        /// A new manager is built for each message with the hub, service provider and fragment
        /// provider, and it shows the dialog itself.
        /// </summary>
        private void LaunchUpdatedSizeSelectionTray(LaunchSizeSelectorMessage sizeSelectorMessage)
        {
            new SizeSelectionDialogManager(MessengerHub, _serviceProvider, _fragmentProvider.Value).ShowDialog(sizeSelectorMessage, this);
        }

        private void LaunchGiftCardDetailsSelector(
            LaunchGiftCardDetailsSelectorMessage detailsSelectorMessage)
        {
            GiftCardDetailsSelectorViewModel detailsSelectorViewModel =
                _serviceProvider.Construct<GiftCardDetailsSelectorViewModel>();
            detailsSelectorViewModel.IsSideAddToBagClicked = detailsSelectorMessage.IsSideAddToBagClicked;
            detailsSelectorViewModel.SendOpenedEventToAnalytics();

            // With EnhancedPdp on, a missing PdpContext stops here; with it off, the dialog is
            // still shown but LoadDetails is never called. The validation string comes from the
            // first style of the shot, and any null along that chain passes null.
            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (detailsSelectorMessage.PdpContext is { } pdpContext)
                {
                    detailsSelectorViewModel.LoadDetails(
                        pdpContext.GiftCardRecipientDetails,
                        pdpContext.Content?.Shot?.Styles?.FirstOrDefault()?.MessageValidationString);
                }
                else
                {
                    return;
                }
            }

            RunOnUiThread(() =>
            {
                try
                {
                    var giftCardDetailsFragment = _serviceProvider
                        .Construct<FormsContainerFragment<GiftCardDetailsSelectorViewModel>>(
                            detailsSelectorViewModel,
                            false,
                            _fragmentProvider.Value);
                    var dialog = new AnimatedDialog(giftCardDetailsFragment);

                    // The listener holds the message and the dialog's close action, so the view
                    // model can close its own popup.
                    detailsSelectorViewModel.GiftCardDetailsSelectorListener =
                        new GiftCardDetailsSelectorAndroidListener(
                            detailsSelectorMessage,
                            dialog.ClosePopup);

                    dialog.Show(
                        SupportFragmentManager,
                        GiftCardDetailsSelectorAndroidListener.GiftCardDetailsFragmentTag);
                }
                catch
                {
                }
            });
        }

        /// <summary>
        /// The flag blocks a second zoom page while one is being opened; it is set here and not
        /// cleared in this method. The fragment is built before the UI-thread hop and pushed full
        /// screen under "ProductImageZoomFragment".
        /// </summary>
        protected void SuperZoomMessageReceived(SuperZoomMessage message)
        {
            if (!IsNavigatingToSuperzoom)
            {
                IsNavigatingToSuperzoom = true;
                var imageZoomFragment = new ImageZoomFragment(message.ImageZoomUrls, message.ThumbnailUrls, message.Index, message.Title, message.ItemNumber, message.SuperzoomClosedCallback, message.ItemSelectedCallback);
                RunOnUiThread(() =>
                {
                    Navigate(imageZoomFragment, true, false, "ProductImageZoomFragment", true);
                });
            }
        }

        private void LaunchGiftCardDeliveryDateSelectorMessageReceived(LaunchGiftCardDeliveryDetailsSelectorMessage deliveryDateSelectorMessage)
        {
            GiftCardDeliveryDetailsSelectorViewModel deliveryDateSelectorViewModel = _serviceProvider.Construct<GiftCardDeliveryDetailsSelectorViewModel>();
            deliveryDateSelectorViewModel.IsSideAddToBagClicked = deliveryDateSelectorMessage.IsSideAddToBagClicked;

            // Every condition must hold for the dialog to appear: EnhancedPdp active, a
            // PdpContext, delivery options on the lead style, and a price that parses. Any miss
            // returns without showing anything.
            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (deliveryDateSelectorMessage.PdpContext is { } pdpContext)
                {
                    if (pdpContext.LeadStyle?.DeliveryOptions != null)
                    {
                        
                        // The price is parsed with invariant culture and NumberStyles.Any, so
                        // "25.00" gives 25 and "1,000.50" gives 1000.5; a value that does not
                        // parse ends the method.
                        if (double.TryParse(pdpContext.ActiveOption.Price, NumberStyles.Any, CultureInfo.InvariantCulture, out var number))
                        {
                            deliveryDateSelectorViewModel.LoadDetails(
                                pdpContext.GiftCardDeliveryDetails,
                                number,
                                pdpContext.LeadStyle.DeliveryOptions,
                                pdpContext.LeadStyle?.ExcludedDeliveryDates);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            RunOnUiThread(() =>
            {
                FormsContainerFragment<GiftCardDeliveryDetailsSelectorViewModel> giftCardDeliveryDateFragment = _serviceProvider.Construct<FormsContainerFragment<GiftCardDeliveryDetailsSelectorViewModel>>(deliveryDateSelectorViewModel, false, _fragmentProvider.Value);
                var dialog = new AnimatedDialog(giftCardDeliveryDateFragment);

                deliveryDateSelectorViewModel.GiftCardDeliveryDetailsSelectorListener =
                    new GiftCardDeliveryDetailsSelectorAndroidListener(
                        deliveryDateSelectorMessage,
                        dialog.ClosePopup);

                dialog.Show(SupportFragmentManager, GiftCardDeliveryDetailsSelectorAndroidListener.GiftCardDeliveryDateSelectorFragmentTag);
            });
        }

        /// <summary>
        /// Back handling must run on the UI thread, so a back request from any thread is marshalled
        /// there.
        /// </summary>
        public void NavigateBackMessageReceived(NavigateBackMessage message)
        {
            RunOnUiThread(() =>
            {
                OnBackPressed();
            });
        }

        private void LaunchColorPopupMessageReceived(LaunchColorPopupMessage message)
        {

            // Colours are set on the view model before the UI-thread hop; the listener gets the
            // dialog's close action and the message's callback for the chosen colour.
            ColorPopupViewModel colorPopupViewModel = _serviceProvider.Construct<ColorPopupViewModel>();
            colorPopupViewModel.SetProductColors(message.ItemNumber, message.Title, message.ProductColors);
            RunOnUiThread(() =>
            {
                FormsContainerFragment<ColorPopupViewModel> fragment = _serviceProvider.Construct<FormsContainerFragment<ColorPopupViewModel>>(colorPopupViewModel, false, _fragmentProvider.Value);
                var dialog = new AnimatedDialog(fragment);
                colorPopupViewModel.ColorPopupListener = new ColorSelectionAndroidListener(dialog.ClosePopup, message.ColorSelectedAction);
                dialog.Show(SupportFragmentManager, ColorSelectionAndroidListener.ColorSelectionPopup);
            });
        }

        private void LaunchEvoucherDesignSelectorReceived(LaunchEvoucherDesignSelectorMessage designSelectorMessage)
        {
            EvoucherDesignSelectorViewModel designSelectorViewModel = _serviceProvider.Construct<EvoucherDesignSelectorViewModel>();
            designSelectorViewModel.IsSideAddToBagClicked = designSelectorMessage.IsSideAddToBagClicked;

            // Designs load only with EnhancedPdp on and a PdpContext present; otherwise nothing is
            // shown. The item code comes from the content's shot.
            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (designSelectorMessage.PdpContext is { } pdpContext)
                {
                    designSelectorViewModel.LoadDesigns(pdpContext.ActiveSubStyle.Colours, pdpContext.ActiveColor, pdpContext.Content.Shot.GetItemCode());
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            RunOnUiThread(() =>
            {
                FormsContainerFragment<EvoucherDesignSelectorViewModel> evoucherDesignFragment = _serviceProvider.Construct<FormsContainerFragment<EvoucherDesignSelectorViewModel>>(designSelectorViewModel, false, _fragmentProvider.Value);
                var dialog = new AnimatedDialog(evoucherDesignFragment);
                designSelectorViewModel.EvoucherDesignSelectorListener = new EvoucherDesignSelectorAndroidListener(designSelectorMessage, dialog.ClosePopup);
                dialog.Show(SupportFragmentManager, EvoucherDesignSelectorAndroidListener.EvoucherDesignSelectorPopup);
            });
        }

        private void LaunchEvoucherDetailsSelectorReceived(LaunchEvoucherDetailsSelectorMessage detailsSelectorMessage)
        {
            EvoucherDetailsSelectorViewModel detailsSelectorViewModel = _serviceProvider.Construct<EvoucherDetailsSelectorViewModel>();
            detailsSelectorViewModel.IsSideAddToBagClicked = detailsSelectorMessage.IsSideAddToBagClicked;

            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (detailsSelectorMessage.PdpContext is { } pdpContext)
                {
                    // Only messages with both a non-empty short description and a non-empty
                    // description are kept, keyed by the short description. Entries missing either
                    // are skipped, and a second entry with an existing short description makes
                    // Dictionary.Add throw.
                    Dictionary<string, string> predefinedMessages = new Dictionary<string, string>();
                    if (pdpContext.Content?.Shot?.Messages != null)
                    {
                        foreach (var message in pdpContext.Content.Shot.Messages)
                        {
                            if (message.ContainsKey("PredefinedMessageShortDescription")
                                && !string.IsNullOrEmpty(message["PredefinedMessageShortDescription"])
                                && message.ContainsKey("PredefinedMessageDescription")
                                && !string.IsNullOrEmpty(message["PredefinedMessageDescription"]))
                            {
                                predefinedMessages.Add(message["PredefinedMessageShortDescription"],
                                    message["PredefinedMessageDescription"]);
                            }
                        }
                    }

                    detailsSelectorViewModel.LoadDetails(pdpContext.EvoucherRecipientDetails, predefinedMessages);
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            RunOnUiThread(() =>
            {
                FormsContainerFragment<EvoucherDetailsSelectorViewModel> evoucherDetailsFragment = _serviceProvider.Construct<FormsContainerFragment<EvoucherDetailsSelectorViewModel>>(detailsSelectorViewModel, false, _fragmentProvider.Value);

                var dialog = new AnimatedDialog(evoucherDetailsFragment);
                detailsSelectorViewModel.EvoucherDetailsSelectorListener = new EvoucherDetailsSelectorAndroidListener(detailsSelectorMessage, dialog.ClosePopup);
                dialog.Show(SupportFragmentManager, EvoucherDetailsSelectorAndroidListener.EvoucherDetailsSelectorPopup);
            });
        }

        private void LaunchVideoMessageReceived(LaunchVideoMessage launchVideoMessage)
        {
            // The video url goes straight into the view model's construction; the listener only
            // closes the dialog.
            VideoPageViewModel videoPageViewModel = _serviceProvider.Construct<VideoPageViewModel>(launchVideoMessage.VideoUrl);

            RunOnUiThread(() =>
            {
                FormsContainerFragment<VideoPageViewModel> videoFragment = _serviceProvider.Construct<FormsContainerFragment<VideoPageViewModel>>(videoPageViewModel, false, _fragmentProvider.Value);
                var dialog = new AnimatedDialog(videoFragment);
                videoPageViewModel.VideoPageListener = new VideoPageListener(dialog.ClosePopup);
                dialog.Show(SupportFragmentManager, "VideoPageFragment");
            });
        }

        private void FindSimilarMessageReceived(FindSimilarMessage findSimilarMessage)
        {
            // Products begin loading before the fragment exists. The page is pushed with
            // back-stack entry, not full screen, and the referral is tracked after navigation is
            // requested.
            FindSimilarViewModel findSimilarViewModel = _serviceProvider.Construct<FindSimilarViewModel>();
            findSimilarViewModel.LoadProducts(findSimilarMessage.ItemCode, findSimilarMessage.ImageUrl, findSimilarMessage.Size);

            RunOnUiThread(() =>
            {
                FindSimilarContainerFragment fragment = _serviceProvider.Construct<FindSimilarContainerFragment>(findSimilarViewModel, _fragmentProvider.Value);
                Navigate(fragment, true, false, "FindSimilarFragment", false);
                FindSimilarAnalytics.TrackFindSimilarReferral(_analyticsService, findSimilarMessage.ReferralSource, findSimilarMessage.ItemCode);
            });
        }
    }

}
