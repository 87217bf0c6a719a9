/*
 * Wires the start activity to the client session, the messenger hub and the bottom navigation. It
 * sets the bag tab's badge and enabled state from whether checkout is on, and it hides the splash
 * once the view model is idle. It reacts to session property changes by re-hooking the current
 * session, opening the card screen or rebuilding the drawer. On pause it unhooks those watchers
 * and forces the PIN to be entered again by clearing any card or PIN screens. Fragment changes go
 * through `Navigate`, `SupportFragmentManager` or `_activeFragmentNavigationController`. The bag
 * view model's message subscription starts in `DoMessageSubscriptions` and is undone in `OnPause`.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using BranchXamarinSDK;
using Google.Ads.Identifier;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.AppInbox;
using Next.Droid.Fragments.NewMenuLayout;
using Next.Droid.Fragments.BrariTra;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Messages.Braritra;
using TelmeZo.ViewModels;
using AlmeTix.Android.Views;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Messages.International;
using AlmeTix.Shared.Messages.NewMenuLayout;
using AlmeTix.Shared.Messages.Personalisation;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.VideoInApp;
using AlmeTix.Shared.VisualSearch;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Next.Droid.Activities.Start
{
    public partial class StartTabbedActivity : StartBaseActivity, 
        View.IOnClickListener, 
        NavigationBarView.IOnItemSelectedListener
    {
        /// <summary>
        /// The bag tab is found by its `TabType`, and that index is also used for the menu item and
        /// the item view, so `_fragmentNavigationControllers` must be in the same order as the
        /// bottom menu. With checkout off, the item is disabled and any badge is removed. With
        /// checkout on, the item is enabled and a new badge bound to the shared
        /// `ShoppingBagViewModel` is added. Any exception, such as `GetItem(-1)` when no Bag tab
        /// exists, is logged instead of thrown.
        /// </summary>
        private void SetUpBagBadgeBasedOnActiveFeatures()
        {
            try
            {
                var shoppingBagTabPosition =
                    _fragmentNavigationControllers.FindIndex(fnc => fnc.TabType == ValvaVexTab.Bag);

                var shoppingBagMenuItem = _bottomNavigationView.Menu.GetItem(shoppingBagTabPosition);

                // The bar's first child is taken to be the menu view, whose children are the item
                // views in tab order. If either cast fails, `itemView` is null: the enabled branch
                // then skips the badge, while the disabled branch throws into the catch below.
                var itemView = (_bottomNavigationView?.GetChildAt(0) as BottomNavigationMenuView)?.GetChildAt(shoppingBagTabPosition) as BottomNavigationItemView;

                if (!_clientSession.IsCheckoutEnabled)
                {
                    shoppingBagMenuItem.SetEnabled(false);
                    var bagBadgeView = itemView.FindViewById<BagBadgeView>(Resource.Id.badge);

                    if (bagBadgeView != null)
                    {
                        itemView.RemoveView(bagBadgeView);
                    }
                }
                else
                {
                    shoppingBagMenuItem.SetEnabled(true);
                    var badgeViewModel = ServiceProvider.Construct<BagBadgeViewModel>(AlmeTix.Shared.Ioc.Default.GetRequiredService<ShoppingBagViewModel>());
                    var badgeView = ServiceProvider.Construct<BagBadgeView>(Application.Context, this, badgeViewModel);

                    itemView?.AddView(badgeView);
                }
            }
            catch (Exception ex)
            {
                LoggingProvider.TrackError(new Exception("Could not setup bag badge", ex));
            }
        }

        /// <summary>
        /// Undoes the property watches, the session handler and the bag view model's subscription,
        /// so a paused activity does not react to changes. It also runs `BackgroundBraritra`, so
        /// the PIN is asked for again on return.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            ViewModel.UnwatchProperty(nameof(ViewModel.IsBusy), HandleIsBusyChanged);
            ViewModel.UnwatchProperty(nameof(ViewModel.Navigation), HandleNavigationChanged);
            BackgroundBraritra();
            RequestedOrientation = AppOrientation;
            _clientSession.PropertyChanged -= ClientSession_PropertyChanged;
            ShoppingBagViewModel?.UnsubscribeFromMessages();
        }

        protected override void OnDestroy()
        {
            // The token may never have been set, hence the null check. It is disposed before the
            // base teardown.
            _disposeActivityMessageToken?.Dispose();

            base.OnDestroy();
        }

        /// <summary>
        /// Setting `IsPinRequired` makes the next toolbar tap ask for the PIN instead of opening
        /// the card directly. The screens are popped and a `PinEntryMessage` is published only when
        /// the top fragment is a card screen, or a PIN screen that still holds child fragments. A
        /// bare PIN screen is left in place.
        /// </summary>
        public void BackgroundBraritra()
        {
            _clientSession.IsPinRequired = true;
            // `LastOrDefault` gives the most recently added fragment. With no fragments it returns
            // null, which fails both type tests, so nothing is popped.
            if (SupportFragmentManager.Fragments.LastOrDefault() is PinFragment lastFragmentAdded)
            {
 
                if (lastFragmentAdded.IsAdded &&
                    lastFragmentAdded.ChildFragmentManager.Fragments.Count > 0)
                {
                    PopBraritraFragments();
                    MessengerHub.PublishAsync(new PinEntryMessage());
                }
                
            }
            else if (SupportFragmentManager.Fragments.LastOrDefault() is CardFragment)
            {
                PopBraritraFragments();
                MessengerHub.PublishAsync(new PinEntryMessage());
            }
        }

        private void BellButton_Click()
        {
            // The click is tracked before navigating. The toolbar and title are set only after
            // `Navigate`, once the fragment is in place.
            var appInboxViewModel = AlmeTix.Shared.Ioc.Default.Construct<AppInboxViewModel>();
            var appInboxFragment = new AppInboxFragment(appInboxViewModel);

            appInboxViewModel.TrackBellIconClick();
            // Into the Home tab, where the notification pages look for "app_inbox" (no tab is NoNavBar, so that navigated nowhere).
            Navigate(appInboxFragment, true, false, "app_inbox", false, ValvaVexTab.Home, true);
            appInboxFragment.SynchroniseToolbarAndMegaNav();
            appInboxFragment.UpdateToolbar(appInboxViewModel.Title);
        }

        private void OrderTrackingToolbarButton_Click()
        {
            MessengerHub.PublishAsync(new OrderTrackingMessage());
        }

        private void CogToolbarButton_Click()
        {
            DrawerController.OpenDrawer();
        }

        /// <summary>
        /// Hides the keyboard, then picks one of three paths. With the PIN enabled, it asks for PIN
        /// sign-in, or opens the card directly when no PIN is currently required. With the PIN off
        /// and the card not enabled in the keychain, or no keychain service, it asks for
        /// confirmation before signing in. Otherwise it signs in straight away. The analytics event
        /// is sent on every path, even before the dialog is answered.
        /// </summary>
        private void BrariTraToolbarButton_Click()
        {
            var imm = GetSystemService(Context.InputMethodService) as InputMethodManager;
            if (imm != null)
            {
                // Without a focused view there is no window token to hide the keyboard from, so
                // the call is skipped.
                if (CurrentFocus?.WindowToken != null)
                {
                    imm?.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
                }
            }

            if (_clientSession.IsPinEnabled)
            {
                if (_clientSession.IsPinRequired)
                {
                    // The order-tracking toolbar button is hidden while the PIN sign-in is shown.
                    ToolbarController.UpdateOrderTrackingVisibility(false);
                    MessengerHub.PublishAsync(new PinEntryMessage()
                    {
                        PresentationStyle = PinEntryPresentationStyle.SignIn
                    });
                }
                else
                {
                    var cardFragment = new CardFragment();
                    // Not awaited. The card screen opens at once and is filled in when the details
                    // arrive. When BrariTraAccountDetails changes, ClientSession_PropertyChanged
                    // skips opening a second card screen because a CardFragment is already on top.
                    _clientSession.GetBrariTraDetails().ConfigureAwait(false);
                    Navigate(cardFragment, true, false, "BraritraCardFragment", true, ValvaVexTab.None);
                }
            }
            else if (!(KeychainService?.CardEnabled ?? false))
            {
                // "No" does nothing. Only "Yes" goes on to `SignIntoBrariTra`.
                new AlertDialog.Builder(this).SetNegativeButton("No", (sender, e) => { })
                .SetPositiveButton("Yes", (sender, e) =>
                {
                    SignIntoBrariTra();
                }).SetTitle("Would you like to enable your card?")
                .SetMessage("A braritra card may also be posted to your home address if you do not already have one.").Show();
            }
            else
            {
                SignIntoBrariTra();
            }
            _analyticsService.SendEventToFirebase("header", "nav_quicklink_name", "braritra");
        }

        /// <summary>
        /// The session is initialised only when none exists, so repeated calls do not start it
        /// again.
        /// </summary>
        async Task RegisterUserSession()
        {
            if (_clientSession.CurrentSession == null)
            {
                await _clientSession.InitAsync();
            }
        }

        /// <summary>
        /// `_splashVisible` is cleared before the first await, so a second call made while the
        /// advertising ID is loading does nothing. The badges, launch event and monitor set-up
        /// therefore run once per visible splash.
        /// </summary>
        async void RemoveSplashIfNotBusy()
        {
            if (_splashVisible && !ViewModel.IsBusy)
            {
                var mySplashView = FindViewById<View>(Resource.Id.splashView);
                // Drops the splash view's rendering layer before its layout is hidden.
                mySplashView?.SetLayerType(LayerType.None, null);
                var splashLayout = FindViewById<RelativeLayout>(Resource.Id.StartPageRelativeLayout);

                if (splashLayout != null) splashLayout.Visibility = ViewStates.Gone;

                _splashVisible = false;

                // The advertising ID lookup is a blocking call, so it runs on a pool thread. A
                // missing context, a null ID or any exception all give an empty string, so the
                // task never faults.
                var advtsR = Task.Run(new Func<string>(() =>
                {
                    var context = ApplicationContext;
                    if (context == null)
                        return string.Empty;

                    try
                    {
                        var idInfo = AdvertisingIdClient.GetAdvertisingIdInfo(context);
                        return idInfo.Id ?? "";
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }));

                var res = await advtsR;
                try
                {
                    // The identity is set even when the ID is empty. Only `BranchException` is
                    // caught and logged, so the launch event and set-up below still run after a
                    // Branch failure.
                    Branch.GetInstance().SetIdentity(res, null);
                }
                catch (BranchException e)
                {
                    LoggingProvider.TrackError(e);
                }

                _analyticsService.TagEvent("App Launched");
                Akamai.CYFMonitor.Initialize(Application);
                SetUpBottomNavigationBadges();
            }
        }

        /// <summary>
        /// Hooks the session object that is current at the time of the call.
        /// `ClientSession_PropertyChanged` calls this again whenever `CurrentSession` is replaced.
        /// </summary>
        void AttachCurrentSessionWatchers()
        {
            if (_clientSession.CurrentSession != null)
            {
                _clientSession.CurrentSession.PropertyChanged += CurrentSession_PropertyChanged;
            }
        }

        /// <summary>
        /// Any property change on the session refreshes the user properties, whatever the property
        /// name.
        /// </summary>
        void CurrentSession_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SetUserProperties();
        }

        /// <summary>
        /// A new `CurrentSession` gets the watcher attached and `ConfigureExponeaAsync` started
        /// without awaiting it. The UI changes are posted with `RunOnUiThread`, so the handler can
        /// be raised from any thread. Only the first matching BrariTra branch runs for each change.
        /// </summary>
        void ClientSession_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_clientSession.CurrentSession))
            {
                AttachCurrentSessionWatchers();
                ConfigureExponeaAsync().FireAndForget(null, nameof(ClientSession_PropertyChanged));
            }

            // The BrariTra reactions below run only while that feature is on.
            if (_featureService.IsFeatureActive("BrariTra"))
            {
                // The `CardFragment` test stops a second card screen when the toolbar path has
                // already pushed one.
                if (e.PropertyName == nameof(_clientSession.BrariTraAccountDetails) &&
                    _clientSession.BrariTraAccountDetails != null &&
                    !(SupportFragmentManager.Fragments.LastOrDefault() is CardFragment))
                {
                    RunOnUiThread(() =>
                    {
                        var cardFragment = new CardFragment();
                        // The PIN tag is looked up only when the back stack has entries.
                        if (SupportFragmentManager.BackStackEntryCount > 0)
                        {
                            Fragment pinFragment = SupportFragmentManager.FindFragmentByTag("BraritraPinFragment");

                            if (pinFragment != null)
                            {
                                // Inclusive pops the PIN screen and everything above it on the
                                // back stack, so Back from the card does not return to the PIN
                                // entry. The card is pushed after this pop, so it stays.
                                SupportFragmentManager.PopBackStack("BraritraPinFragment", (int)PopBackStackFlags.Inclusive);
                            }
                        }
                        Navigate(cardFragment, true, false, "BraritraCardFragment", true, ValvaVexTab.None);
                    });
                }
                else if (e.PropertyName == nameof(_clientSession.IsLoggedIn) || e.PropertyName == nameof(_clientSession.AppCookies))
                {
                    RunOnUiThread(() =>
                    {
                        DrawerController.RebuildDrawerMenuItems();
                    });
                }
                else if (e.PropertyName == nameof(_clientSession.IsPinEnabled))
                {
                    // The drawer is rebuilt the same way when the PIN setting changes.
                    RunOnUiThread(() =>
                    {
                        DrawerController.RebuildDrawerMenuItems();
                    });
                }
            }
        }

        /// <summary>
        /// Registers one handler for each message type. The last step subscribes the bag view
        /// model, which `OnPause` undoes.
        /// </summary>
        protected void DoMessageSubscriptions()
        {
            this.Subscribe<FeaturesChangedMessage>(FeaturesChangedMessageReceived);
            this.Subscribe<OpenSettingsPageMessage>(OpenSettingsPageMessageReceived);
            this.Subscribe<OnboardingMessage>(OnboardingMessageReceived);
            this.Subscribe<BarcodeScannerMessage>(BarcodeScannerMessageReceived);
            this.Subscribe<BarcodeManualEntryMessage>(BarcodeManualEntryMessageReceived);
            this.Subscribe<BarcodeRecentScansMessage>(BarcodeRecentScansMessageReceived);
            this.Subscribe<BarcodeProductSelectedMessage>(BarcodeProductSelectedMessageReceived);
            this.Subscribe<BarcodeNotFoundMessage>(BarcodeNotFoundMessageReceived);
            this.Subscribe<CategorySelectedMessage>(CategorySelectionMessageReceived);
            this.Subscribe<DeepLinkMessage>(DeepLinkMessageReceived);
            this.Subscribe<BranchDeepLinkMessage>(BranchDeepLinkMessageRecieved);            
            this.Subscribe<MyAccountMessage>(MyAccountMessageReceived);
            this.Subscribe<PerformKeywordSearchMessage>(PerformKeywordSearchMessageReceived);
            this.Subscribe<ProductSelectedMessage>(ProductSelectedMessageReceived);
            this.Subscribe<ProductPeekMessage>(ProductPeekMessageReceived);
            this.Subscribe<ProductDescriptionMessage>(ProductDescriptionMessageReceived);
            this.Subscribe<ViewShoppingBagMessage>(ViewShoppingBagMessageReceived);
            this.Subscribe<CheckoutMessage>(CheckoutMessageReceived);
            this.Subscribe<StoreLocatorMessage>(StoreLocatorMessageReceived);
            this.Subscribe<HelpMessage>(HelpMessageReceived);            
            this.Subscribe<ZendeskHelpPageSelectedMessage>(ZendeskMessageReceived);
            this.Subscribe<HomeMessage>(HomeMessageReceived);
            this.Subscribe<NavigationHighlightMessage>(NavigationHighlightMessageReceived);
            this.Subscribe<LaunchExternalUrlMessage>(LaunchExternalUrlMessageReceived);
            this.Subscribe<SaleClearanceStoreFrontMessage>(SaleClearanceStoreFrontMessageReceived);
            this.Subscribe<RateAppMessage>(RateAppMessageReceived);
            this.Subscribe<SizingGuideSelectedMessage>(SizingGuideSelectedMessageReceived);
            this.Subscribe<AddNotificationMessage>(AddNotificationMessageReceived);
            this.Subscribe<SBCOptionSelectedMessage>(SBCOptionSelectedMessageReceived);
            this.Subscribe<SBCFurtherOptionSelectedMessage>(SBCFurtherOptionSelectedMessageReceived);
            this.Subscribe<SBCFabricInformationMessage>(SBCFabricInformationMessageReceived);
            this.Subscribe<FavouritesMessage>(FavouritesMessageReceived);
            this.Subscribe<DisplayAlertMessage>(DisplayAlertMessageReceived);
            /*BrariTra+ Group Start*/
            this.Subscribe<InitiateBrariTraMessage>(InitBrariTraMessageReceived);
            this.Subscribe<BrariTraMyAccountMessage>(BrariTraMyAccountMessageReceived);
            this.Subscribe<PinEntryMessage>(PinEntryMessageReceived);
            this.Subscribe<ExperianResultMessage>(ExperianResultMessageReceived);
            this.Subscribe<SignoutMessage>(SignOutMessageReceived);
            /*BrariTra+ Group End*/
            this.Subscribe<SelectedCountryInfoMessage>(SelectedCountryInfoMessageReceived);
            this.Subscribe<LaunchPersonalisationPortalMessage>(PersonalisedPortalMessageReceived);
            this.Subscribe<CMSStorefrontSelectedMessage>(CMSStorefrontSelectedMessageReceived);
            this.Subscribe<AnalyticsMessage>(AnalyticsMessageReceived);
            this.Subscribe<NMLCategoryMessage>(NmlCategoryMessageReceived);
            this.Subscribe<NMLCollectionMessage>(NmlCollectionMessageReceived);
            this.Subscribe<OrderTrackingMessage>(OrderTrackingMessageReceived);
            this.Subscribe<ReviewMessage>(ShowReviewMessageReceived);
            this.Subscribe<LaunchSizeSelectorMessage>(LaunchSizeSelectorReceived);
            this.Subscribe<SuperZoomMessage>(SuperZoomMessageReceived);
            this.Subscribe<NavigateBackMessage>(NavigateBackMessageReceived);
            this.Subscribe<LaunchGiftCardDeliveryDetailsSelectorMessage>(LaunchGiftCardDeliveryDateSelectorMessageReceived);
            this.Subscribe<AppStoreMessage>(AppStoreMessageReceived);
            this.Subscribe<LaunchColorPopupMessage>(LaunchColorPopupMessageReceived);
            this.Subscribe<LaunchGiftCardDetailsSelectorMessage>(LaunchGiftCardDetailsSelector);
            this.Subscribe<LaunchEvoucherDesignSelectorMessage>(LaunchEvoucherDesignSelectorReceived);
            this.Subscribe<LaunchEvoucherDetailsSelectorMessage>(LaunchEvoucherDetailsSelectorReceived);
            this.Subscribe<LaunchVideoMessage>(LaunchVideoMessageReceived);
            this.Subscribe<DisplayVideoErrorMessage>(DisplayVideoErrorMessageReceived);
            this.Subscribe<LoginStateChangeMessage>(LoginStateChangeMessageReceived);
            this.Subscribe<LaunchExponeaAppInboxWebViewSelectorMessage>(LaunchExponeaAppInboxWebViewSelectorMessageReceived);
            this.Subscribe<PdpUnavailableMessage>(PdpUnavailableMessageReceived);
            this.Subscribe<NewNotificationMessage>(NewNotificationMessageReceived);
            this.Subscribe<MasIdUpdatedMessage>(MasIdUpdatedMessageReceived);
            this.Subscribe<FindSimilarMessage>(FindSimilarMessageReceived);
            // The visual search launch is asynchronous and the subscription takes a plain
            // delegate, so the task is started with `FireAndForget` rather than awaited.
            this.Subscribe<VisualSearchMessage>(message => LaunchVisualSearch(message).FireAndForget());
            this.Subscribe<VisualSearchResultsMessage>(VisualSearchResultsMessageReceived);
            ShoppingBagViewModel?.SubscribeToMessages();
        }

        void LaunchExponeaAppInboxWebViewSelectorMessageReceived(LaunchExponeaAppInboxWebViewSelectorMessage message)
        {
            // Pushes the message's web page as a non-full-screen fragment with no tag and no tab.
            RunOnUiThread(() =>
            {
                var fragment = new AppInboxWebFragment(message);

                fragment.IsFullScreen = false;

                Navigate(fragment, true, false, null, false, ValvaVexTab.None, true);
            });
        }

        void LoginStateChangeMessageReceived(LoginStateChangeMessage message)
        {
            // Only sets the reload flag. Whatever reads `_shouldReloadWebview` does the reload
            // later.
            _shouldReloadWebview = true;
        }

        void MasIdUpdatedMessageReceived(MasIdUpdatedMessage message)
        {
            RunOnUiThread(() =>
            {
                // Shows the new `MasId` value in an alert.
                Alert.Show("MasId Updated to:", message.MasId);
            });
        }

        void PdpUnavailableMessageReceived(PdpUnavailableMessage message)
        {
            RunOnUiThread(() =>
            {
                // Both the title and the body are passed through the translation provider.
                Alert.Show(_translationProvider.Translate("Error"),
                 _translationProvider.Translate("Apologies, this link is not available"));
            });
        }

        void NewNotificationMessageReceived(NewNotificationMessage message)
        {
            RunOnUiThread(() =>
            {
                // A new notification turns on the bell button in the toolbar.
                _toolbarController.UpdateBellButtonVisibility(true, true);
            });
        }

        void NmlCollectionMessageReceived(NMLCollectionMessage obj)
        {
            RunOnUiThread(() =>
            {
                // The collections screen is pushed onto whichever tab is active, with no tab
                // switch. Its view model is filled and the navigation status updated before the
                // push.
                var collectionsFragment = new NMLCollectionsFragment(obj.IsSaleEventDepartment, obj.IsSeasonsDepartment);

                collectionsFragment.ViewModel.SetProperties(obj.Collections, obj.Department, obj.Category);
                UpdateNavigationStatus(collectionsFragment);
                _activeFragmentNavigationController.NavigateToFragment(collectionsFragment, true, null);
            });
        }

        void NmlCategoryMessageReceived(NMLCategoryMessage obj)
        {
            RunOnUiThread(() =>
            {
                // Categories always open in the Search tab. Switching to it tracks the Search
                // screen name first.
                var categoriesFragment = new NMLCategoriesFragment(obj.PreviousTab);

                categoriesFragment.ViewModel.PopulateProperties(obj.Department);
                UpdateNavigationStatus(categoriesFragment);
                if (_activeFragmentNavigationController.TabType != ValvaVexTab.Search)
                {
                    _analyticsService.TrackScreenName("Search", "Search");
                    SwitchTab(ValvaVexTab.Search);
                }

                // If the top of the Search tab is not the departments list, one step back is
                // taken, so categories usually open over the departments screen.
                if (!(_activeFragmentNavigationController.CurrentVisibleFragment is NMLDepartmentsFragment))
                {
                    _activeFragmentNavigationController.NavigateBack(true);
                }

                _activeFragmentNavigationController.NavigateToFragment(categoriesFragment, true, null);
                // The drawer indicator is turned off once the categories screen is shown.
                DrawerController.DrawerIndicatorEnabled = false;
            });
        }
    }
}
