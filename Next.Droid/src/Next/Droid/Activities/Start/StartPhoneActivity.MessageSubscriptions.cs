/*
 * Reacts to client-session property changes and to messages from the app's message bus for the
 * phone start screen. When the current session changes, it re-attaches session watchers and starts
 * ConfigureExponeaAsync without waiting for it. When the "BrariTra" feature is on, it either
 * replaces the pin screen with the card screen or refreshes the BrariTra button and pin menu item.
 * It also switches the bag icon between a spinner and an item count, registers handlers for every
 * message type this activity handles, and sends user properties to Firebase analytics.
 */
using System;
using System.ComponentModel;
using System.Linq;
using AndroidX.AppCompat.Widget;
using AndroidX.Browser.CustomTabs;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.ViewPager.Widget;
using Android.Views.Animations;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using Com.Prisatix.Android.Agent;
using Google.Android.Material.BottomNavigation;
using Java.Util;
using Newtonsoft.Json;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Favourites;
using Next.Droid.Fragments.Home;
using Next.Droid.Interfaces;
using Next.Droid.Resources;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Models;
using TelmeZo.Services;
using Square.OkHttp3;
using AlmeTix.Android.Services;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Shared.Messages.Personalisation;
using TelmeZo.Messages.Braritra;
using AndroidX.Navigation;
using Android.Gms.Common;
using AlmeTix.Android.Views;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages.Analytics;
using Android.Content.Res;
using AlmeTix.Shared.Messages.NewMenuLayout;
using Next.Droid.Fragments.NewMenuLayout;
using Next.Droid.Fragments.BrariTra;
using Android.Gms.Tasks;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Messages.International;
using Xamarin.Essentials;

namespace Next.Droid.Activities.Start
{
    public partial class StartPhoneActivity : StartBaseActivity, IToolbarUIController, Android.Views.View.IOnClickListener
    {
        /// <summary>
        /// Runs for every property raised by the session. The two blocks are independent. A
        /// CurrentSession change goes through the first block and then reaches the feature check,
        /// but it matches none of the BrariTra branches, so nothing else happens for it.
        /// </summary>
        private void ClientSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Comparing against nameof keeps the check correct if the property is renamed.
            if (e.PropertyName == nameof(ClientSession.CurrentSession))
            {
                AttachCurrentSessionWatchers();
                // The handler returns without awaiting the task. This method's name is passed as
                // the caller label, and null fills the second argument.
                AlmeTix.Shared.Extensions.TaskErrorExtensions.FireAndForget(ConfigureExponeaAsync(), null, nameof(ClientSession_PropertyChanged));
            }

            // Inital BrariTra setup when user has account and accessing on launch
            if (ClientSession.Current.FeatureIncluded("BrariTra"))
            {
                // The last-fragment check stops a second card screen from being pushed when
                // BrariTraAccountDetails is raised again while the card screen is already on top.
                // This branch takes precedence, so a details change never also runs the sign-in
                // branch below.
                if (e.PropertyName == nameof(ClientSession.BrariTraAccountDetails) &&
                    ClientSession.Current.BrariTraAccountDetails != null &&
                    SupportFragmentManager.Fragments.LastOrDefault() as CardFragment == null)
                {
                    // The event may be raised off the main thread. Fragment transactions and view
                    // changes must run on the UI thread, so the work is posted there.
                    RunOnUiThread(() =>
                    {
                        var cardFragment = new CardFragment();

                        // The card screen is shown without a back-stack entry of its own, with the
                        // tag "BraritraCardFragment" and in full-screen mode.
                        Navigate(cardFragment, addToBackStack: false, tag: "BraritraCardFragment", fullScreen: true);

                        // The pin screen is only looked for when the back stack holds entries,
                        // because only then can there be an entry to pop.
                        if (SupportFragmentManager.BackStackEntryCount > 0)
                        {
                            var previousTabFragment = SupportFragmentManager.FindFragmentByTag("BraritraPinFragment");
                            if (previousTabFragment != null)
                            {
                                // The Inclusive flag pops the named entry together with everything
                                // above it, so Back cannot return to pin entry. The Immediate form
                                // runs the transaction synchronously, before the button and menu
                                // updates below.
                                SupportFragmentManager.PopBackStackImmediate("BraritraPinFragment", (int)PopBackStackFlags.Inclusive);
                                // Disposes the managed wrapper of the fragment that was just
                                // popped. The fragment is not reused after this.
                                previousTabFragment.Dispose();
                            }
                        }

                        // Runs whether or not a pin screen was found, so the button and menu item
                        // always match the new card state.
                        UpdateBrariTraButtonVisibility(true);
                        ToggleChangeBraritraPinMenuItem();
                    });
                }

                // Sign updates
                else if (e.PropertyName == nameof(ClientSession.IsLoggedIn) ||
                    e.PropertyName == nameof(ClientSession.AppCookies))
                {
                    // A sign-in or sign-out, or new cookies, can change whether the BrariTra
                    // button and the change-pin item apply, so both are refreshed.
                    RunOnUiThread(() =>
                    {
                        UpdateBrariTraButtonVisibility(true);
                        ToggleChangeBraritraPinMenuItem();
                    });
                }

                // Updates in pin state
                else if (e.PropertyName == nameof(ClientSession.IsPinEnabled))
                {
                    // A pin-state change only affects the change-pin menu item, so the button
                    // visibility is left alone.
                    RunOnUiThread(() =>
                    {
                        ToggleChangeBraritraPinMenuItem();
                    });
                }           
            }
        }

        /// <summary>
        /// When checkout is enabled, the icon has two states. If there is no session yet, or a bag
        /// update is running, only the spinner is shown. Otherwise the count and button are shown.
        /// When checkout is disabled, only the count text is refreshed and visibility is left
        /// untouched.
        /// </summary>
        private void UpdateBagIconState()
        {
            if (ClientSession.Current.IsCheckoutEnabled)
            {
                if (ClientSession.Current.CurrentSession == null ||
                    ClientSession.Current.CurrentSession.BagUpdateInProgress)
                {
                    // Invisible, not Gone, keeps the button and count in the layout, so nearby
                    // views do not shift while the spinner shows.
                    bagImageButton.Visibility = ViewStates.Invisible;
                    bagItemCountTextView.Visibility = ViewStates.Invisible;
                    // The count is cleared so a stale number is not shown when the text becomes
                    // visible again.
                    bagItemCountTextView.Text = "";
                    viewBagLoadingSpinner.Visibility = ViewStates.Visible;

                    ShowBagIconSpinnerAnimation();
                }
                else
                {
                    // The count comes from the shopping bag fragment's view model, so that
                    // fragment and its ViewModel must exist before this runs.
                    bagItemCountTextView.Text = shoppingBagPhoneFragment.ViewModel.ItemQtyCount.ToString();
                    // The spinner repeats forever, so the animation must be cleared explicitly
                    // before hiding it.
                    viewBagLoadingSpinner.ClearAnimation();
                    viewBagLoadingSpinner.Visibility = ViewStates.Gone;
                    bagItemCountTextView.Visibility = ViewStates.Visible;
                    bagImageButton.Visibility = ViewStates.Visible;

                    // For example, a count of 3 produces "Shopping bag, 3 items", with each fixed
                    // part passed through Translate. Screen readers then announce the count with
                    // the button.
                    bagImageButton.ContentDescription = "Shopping bag".Translate() + ", " + bagItemCountTextView.Text + " items".Translate();
                }
            }
            else
            {
                bagItemCountTextView.Text = shoppingBagPhoneFragment.ViewModel.ItemQtyCount.ToString();
            }
        }

        private void ShowBagIconSpinnerAnimation()
        {
            // Rotates from 0 to 360 degrees about the view's centre (0.5 of its own width and
            // height). It makes one turn every 1000 ms at constant speed because of the linear
            // interpolator. A RepeatCount of -1 repeats it indefinitely.
            using (var spinnerAnimation = new RotateAnimation(0.0f, 360.0f, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f)
            {
                Duration = 1000,
                Interpolator = new LinearInterpolator(),
                RepeatCount = -1
            })
            {
                // Each call starts a new animation on the spinner. The using block disposes the
                // managed animation object once it has been started.
                viewBagLoadingSpinner.StartAnimation(spinnerAnimation);
            }
        }

        /// <summary>
        /// Each line ties one message type to its handler. A type published with no subscription
        /// here is not handled by this activity.
        /// </summary>
        protected void DoMessageSubscriptions()
        {
            Subscribe<FeaturesChangedMessage>(FeaturesChangedMessageReceived);
            Subscribe<OpenSettingsPageMessage>(OpenSettingsPageMessageReceived);
            Subscribe<BarcodeScannerMessage>(BarcodeScannerMessageReceived);
            Subscribe<BarcodeManualEntryMessage>(BarcodeManualEntryMessageReceived);
            Subscribe<BarcodeRecentScansMessage>(BarcodeRecentScansMessageReceived);
            Subscribe<BarcodeProductSelectedMessage>(BarcodeProductSelectedMessageReceived);
            Subscribe<BarcodeNotFoundMessage>(BarcodeNotFoundMessageReceived);
            Subscribe<CategorySelectedMessage>(CategorySelectionMessageReceived);
            Subscribe<DeepLinkMessage>(DeepLinkMessageReceived);
            Subscribe<KeywordSearchMessage>(KeywordSearchMessageReceived);
            Subscribe<MyAccountMessage>(MyAccountMessageReceived);
            Subscribe<OrderTrackingMessage>(OrderTrackingMessageReceived);
            Subscribe<PerformKeywordSearchMessage>(PerformKeywordSearchMessageReceived);
            Subscribe<ProductSelectedMessage>(ProductSelectedMessageReceived);
            Subscribe<ProductPeekMessage>(ProductPeekMessageReceived);
            Subscribe<ProductDescriptionMessage>(ProductDescriptionMessageReceived);
            Subscribe<SuperZoomMessage>(SuperZoomMessageReceived);
            Subscribe<ShoppingBagMessage>(ShoppingBagMessageReceived);
            Subscribe<ViewShoppingBagMessage>(ViewShoppingBagMessageReceived);
            Subscribe<CheckoutMessage>(CheckoutMessageReceived);
            Subscribe<StoreLocatorMessage>(StoreLocatorMessageReceived);
            Subscribe<HelpMessage>(HelpMessageReceived);
            Subscribe<ZendeskHelpPageSelectedMessage>(ZendeskMessageReceived);
            Subscribe<HomeMessage>(HomeMessageReceived);
            Subscribe<NavigationHighlightMessage>(NavigationHighlightMessageReceived);
            Subscribe<ShoppingBagCategorySelectedMessage>(ShoppingBagCategorySelectedMessageReceived);
            Subscribe<LaunchExternalUrlMessage>(LaunchExternalUrlMessageReceived);
            Subscribe<SaleClearanceStoreFrontMessage>(SaleClearanceStoreFrontMessageReceived);
            Subscribe<ReviewMessage>(ShowReviewMessageReceived);
            Subscribe<RateAppMessage>(RateAppMessageReceived);
            Subscribe<SizingGuideSelectedMessage>(SizingGuideSelectedMessageReceived);
            Subscribe<AddNotificationMessage>(AddNotificationMessageReceived);
            Subscribe<SBCOptionSelectedMessage>(SBCOptionSelectedMessageReceived);
            Subscribe<SBCFurtherOptionSelectedMessage>(SBCFurtherOptionSelectedMessageReceived);
            Subscribe<SBCFabricInformationMessage>(SBCFabricInformationMessageReceived);
            Subscribe<DrawerLayoutStateMessage>(DrawerLayoutStateMessageReceived);
            Subscribe<FavouritesMessage>(FavouritesMessageReceived);
            Subscribe<ShoppingListUpdatedMessage>(ShoppingListUpdatedMessageReceived);
            Subscribe<DisplayAlertMessage>(DisplayAlertMessageReceived);
            Subscribe<InitiateBrariTraMessage>(InitBrariTraMessageReceived);
            Subscribe<BrariTraMyAccountMessage>(BrariTraMyAccountMessageReceived);
            Subscribe<PinEntryMessage>(PinEntryMessageReceived);
            Subscribe<ExperianResultMessage>(ExperianResultMessageReceived);
            Subscribe<SignoutMessage>(SignOutMessageReceived);
            Subscribe<SelectedCountryInfoMessage>(SelectedCountryInfoMessageReceived);
            Subscribe<LaunchPersonalisationPortalMessage>(PersonalisedPortalMessageReceived);
            Subscribe<CMSStorefrontSelectedMessage>(CMSStorefrontSelectedMessageReceived);
            Subscribe<AnalyticsMessage>(AnalyticsMessageReceived);
            Subscribe<LaunchSizeSelectorMessage>(LaunchSizeSelectorReceived);
            Subscribe<LaunchEvoucherDesignSelectorMessage>(LaunchEvoucherDesignSelectorReceived);
            Subscribe<LaunchEvoucherDetailsSelectorMessage>(LaunchEvoucherDetailsSelectorReceived);
            Subscribe<SettingsMessage>(SettingsMessageReceived);
            Subscribe<AppStoreMessage>(AppStoreMessageReceived);
            Subscribe<NMLCategoryMessage>(NmlCategoryMessageReceived);
            Subscribe<NMLCollectionMessage>(NmlCollectionMessageReceived);
            Subscribe<AlmeTix.Shared.ColorPopup.LaunchColorPopupMessage>(LaunchColorPopupMessageReceived);
            Subscribe<LaunchGiftCardDeliveryDetailsSelectorMessage>(LaunchGiftCardDeliveryDateSelectorMessageReceived);
            Subscribe<AlmeTix.Shared.Messages.LaunchGiftCardDetailsSelectorMessage>(LaunchGiftCardDetailsSelector);
            Subscribe<AlmeTix.Shared.VideoInApp.LaunchVideoMessage>(LaunchVideoMessageReceived);
            Subscribe<AlmeTix.Shared.VideoInApp.DisplayVideoErrorMessage>(DisplayVideoErrorMessageReceived);
            Subscribe<PdpUnavailableMessage>(PdpUnavailableMessageReceived);
            Subscribe<OnboardingMessage>(OnboardingMessageReceived);
            Subscribe<MasIdUpdatedMessage>(MasIdUpdatedMessageReceived);
            // The null-conditional calls skip the add-to-bag subscription if the bag fragment or
            // its view model does not exist yet.
            shoppingBagPhoneFragment?.ViewModel?.SubcribeToAddToBag();
        }

        public override void SaleEventStatusChangedMessageReceived(AlmeTix.Shared.SaleEvent.SaleEventStatusChangedMessage message)
        {
            // The base handling runs first, then the home fragment rebuilds its sale-event banner.
            // This requires _homeFragment to be set.
            base.SaleEventStatusChangedMessageReceived(message);
            _homeFragment.SetUpSaleEventBanner();
        }

        private void MasIdUpdatedMessageReceived(MasIdUpdatedMessage message)
        {
            // Messages may arrive off the main thread, so the alert is shown through
            // RunOnUiThread.
            RunOnUiThread(() =>
            {
                Alert.Show("MasId Updated to:", message.MasId);
            });
        }

        private void PdpUnavailableMessageReceived(PdpUnavailableMessage message)
        {
            RunOnUiThread(() =>
            {
                // Both the title and the body go through the translation provider.
                Alert.Show(_translationProvider.Translate("Error"), _translationProvider.Translate("Apologies, this link is not available"));
            });
        }

        private void NmlCollectionMessageReceived(NMLCollectionMessage obj)
        {
            // The sale-event and seasons flags are passed at construction time. The collection
            // data is set on the view model before navigating, so it is populated before the
            // fragment is shown.
            var fragment = new NMLCollectionsFragment(obj.IsSaleEventDepartment, obj.IsSeasonsDepartment);
            fragment.ViewModel.SetProperties(obj.Collections, obj.Department, obj.Category);
            // Passes true to Navigate, where the card screen passes addToBackStack as false.
            Navigate(fragment, true);
        }

        private void NmlCategoryMessageReceived(NMLCategoryMessage obj)
        {
            var fragment = new NMLCategoriesFragment();
            // The view model is filled from the message's department before the fragment is shown.
            fragment.ViewModel.PopulateProperties(obj.Department);
            Navigate(fragment, true);
        }

        private void SettingsMessageReceived(SettingsMessage settingsMessage)
        {
            // Opens this app's page in the system settings through Xamarin.Essentials.
            AppInfo.ShowSettingsUI();
        }

        private void AppStoreMessageReceived(AppStoreMessage appStoreMessage)
        {
            // Opening the store runs without being awaited. The handler's name is passed as the
            // caller label.
            AlmeTix.Shared.Extensions.TaskErrorExtensions.FireAndForget(OpenPlayStoreAsync(), null, nameof(AppStoreMessageReceived));
        }

        private void DisposeActivityMessageReceived(DisposeActivityMessage obj)
        {
            // Logs the activity's task id, then Finish closes the activity.
            Console.WriteLine("Activity Closed" + TaskId);
            Finish();
        }

        private void SetUserProperties()
        {
            // Every property value is a string. The version has the form "name-code", as built by
            // GetVersionAndBuildNumber.
            AnalyticsService.SetFirebaseUserProperty("site_version", GetVersionAndBuildNumber());
            // bool.ToString gives "True" or "False", which is lowercased here to "true" or
            // "false".
            AnalyticsService.SetFirebaseUserProperty("logged_in_status", _clientSession.IsLoggedIn.ToString().ToLower());
            AnalyticsService.SetFirebaseUserProperty("site_layout", "app");
            AnalyticsService.SetFirebaseUserProperty("device_type", "Android");
            // With no cookies, an empty string is sent.
            AnalyticsService.SetFirebaseUserProperty("rpid", _clientSession.AppCookies?.RPId ?? string.Empty);
            // Both country properties send the same upper-cased code, and fall back to "GB" when
            // no country is set.
            AnalyticsService.SetFirebaseUserProperty("site_country", _clientSession.Country?.CountryCode.ToUpper() ?? "GB");
            AnalyticsService.SetFirebaseUserProperty("selected_country", _clientSession.Country?.CountryCode.ToUpper() ?? "GB");
            // Falls back to "EN" when there is no country or no selected language.
            AnalyticsService.SetFirebaseUserProperty("site_country_language", _clientSession.Country?.SelectedLanguage?.ISOLanguageCode.ToUpper() ?? "EN");
            // Convert.ToString is not lowercased here, so this property is sent as "True" or
            // "False".
            AnalyticsService.SetFirebaseUserProperty("screen_reader", Convert.ToString(_accessibilityService.IsScreenReaderEnabled));
            // Queries the package manager on each call. The property name comes from
            // _firebaseStrings.
            AnalyticsService.SetFirebaseUserProperty(_firebaseStrings.ChromeTabsSupported, CheckIfDeviceSupportsChromeTabs().ToString().ToLower());
        }
              
        /// <summary>
        /// Checks if the device supports chrome tabs at the native Android level
        /// </summary>
        private bool CheckIfDeviceSupportsChromeTabs()
        {
            // A plain view intent for a web URL lets the package manager list every installed app
            // that can open web links.
            var ActionViewIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://www.retailer.example"));
            var pm = this.BaseContext.PackageManager;
            // Flag 0 applies no query filters. Only the package names are kept, because that is
            // what CustomTabsClient expects.
            var list = this.BaseContext.PackageManager.QueryIntentActivities(ActionViewIntent, 0).Select(x => x.ActivityInfo.PackageName).ToList();

            // With ignoreDefault set to true, GetPackageName picks any listed package that offers
            // a Custom Tabs service without preferring the default browser. It returns null when
            // none does, giving false.
            var hasCustomizationService = CustomTabsClient.GetPackageName(this.BaseContext, list, true) != null;

            return (bool)hasCustomizationService;
        }

        public string GetVersionAndBuildNumber()
        {
            // Reads this app's own package info. For example, version "5.2.1" with code 1234 gives
            // "5.2.1-1234".
            string version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            int buildNumber = PackageManager.GetPackageInfo(PackageName, 0).VersionCode;
            return $"{version}-{buildNumber}";
        }
    }
}
