/*
 * Runs the phone start screen: it hosts the home, navigation bar and bag fragments, drives the
 * toolbar between a logo-with-actions state and a titled state, and hides the splash view once the
 * view model stops being busy. Subscriptions come in matched pairs: property watchers, drawer and
 * back stack handlers are added in OnStart and removed in OnStop, and the client session handler
 * is added in OnResume and removed in OnPause. Both OnStart and OnResume skip their work when
 * _shouldLaunchSplashActivity is set. Each pause and resume marks the PIN as required and pops PIN
 * or card fragments that are on top. After the splash is gone, the advertising id is read off the
 * UI thread and passed to Branch as the identity.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using BranchXamarinSDK;
using Microsoft.Extensions.DependencyInjection;
using DrawerLayout = AndroidX.DrawerLayout.Widget.DrawerLayout;
using ToolbarCompat = AndroidX.AppCompat.Widget.Toolbar;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using ClientSession = TelmeZo.Models.ClientSession;
using Google.Ads.Identifier;
using Google.Android.Material.AppBar;
using Google.Android.Material.Badge;
using Next.Droid.Adapters.Favourites.Phone;
using Next.Droid.Dialogs.Favourites;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Favourites.Phone;
using Next.Droid.Fragments.Home;
using Next.Droid.Fragments.KeywordSearch;
using Next.Droid.Fragments.BrariTra;
using Next.Droid.Fragments.SizingGuide;
using Next.Droid.Fragments.Web;
using Next.Droid.Interfaces;
using Next.Droid.Platform.Services;
using Next.Droid.Widget;
using TelmeZo;
using TelmeZo.Extensions;
using TelmeZo.Messages.Braritra;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using ILoggingProvider = AlmeTix.Shared.Providers.SupportProviders.Interfaces.ILoggingProvider;
using IZendeskUrlProvider = AlmeTix.Shared.Services.Interfaces.IZendeskUrlProvider;
using Fragment = AndroidX.Fragment.App.Fragment;
using AlmeTix.Android.SizingGuide;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Services.CmsUrl;
using Application = Android.App.Application;
using AlmeTix.Android.Providers;
using AlmeTix.Shared.Models;
using DisplayMetrics = Android.Util.DisplayMetrics;
using System.Threading.Tasks;
using AlmeTix.Shared.Services.Order;
using TelmeZo.Services;

namespace Next.Droid.Activities.Start
{
    [Activity(Label = "Next",
              Icon = "@mipmap/ic_launcher",
              Exported = true,
              ConfigurationChanges =
                  ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    public partial class StartPhoneActivity : StartBaseActivity, IToolbarUIController, View.IOnClickListener
    {
        #region Fields

        private bool _headerNavVisible = true;

        /// <summary>
        /// Starts true and is set false by RemoveSplashIfNotBusy before its first await, so the
        /// splash hiding, the Branch identity and the "App Launched" event happen at most once for
        /// each activity instance.
        /// </summary>
        private bool _splashVisible = true;
        private IAndroidSplashViewStyleApplicator splashViewStyleApplicator;
        public NextDrawerLayoutWithHorizontallScrolling drawerLayout;
        private AppBarLayout appbarLayout;
        private ConstraintLayout startBurgerMenuConstraintLayout;
        private Color _headerLogoGreyColor = new Color(134, 134, 134);
        private ImageView closeMenuImagewView;
        private NavigationBarFragment navigationBarFragment;

        private TextView bagItemCountTextView;
        public ShoppingBagPhoneFragment shoppingBagPhoneFragment;

        /// <summary>
        /// Only the Lazy wrappers are resolved when the activity is constructed; the services
        /// inside are created on first .Value. GetRequiredService throws if the wrapper type is not
        /// registered, so registration must happen before this activity is created.
        /// </summary>
        private readonly Lazy<IContingencyModeProvider> _contingencyModeProvider =
            Ioc.Default.GetRequiredService<Lazy<IContingencyModeProvider>>();

        private readonly Lazy<IFragmentProvider> _fragmentProvider =
            Ioc.Default.GetRequiredService<Lazy<IFragmentProvider>>();

        private readonly Lazy<IKeepMeInTheLoopService> _keepMeInTheLoopService =
            Ioc.Default.GetRequiredService<Lazy<IKeepMeInTheLoopService>>();

        private PhoneSizingGuideWebFragment sizingGuideWebFragment;
        private string fullScreenFragmentTag;

        private View viewBagLoadingSpinner;

        /// <summary>
        /// Resolved eagerly by field initializers, which run before the constructor body. Any
        /// missing registration makes construction throw.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly IStringFormatProvider _stringFormatProvider = Ioc.Default.GetRequiredService<IStringFormatProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();
        private readonly ICatalogueService _catalogueService = Ioc.Default.GetRequiredService<ICatalogueService>();
        private readonly IZendeskUrlProvider _zendeskUrlProvider = Ioc.Default.GetRequiredService<IZendeskUrlProvider>();
        private readonly ISizingGuideFragmentFactory _sizingGuideFragmentFactory = Ioc.Default.GetRequiredService<ISizingGuideFragmentFactory>();
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider = Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IAccessibilityService _accessibilityService = Ioc.Default.GetRequiredService<IAccessibilityService>();
        private readonly ICountryProvider _countryProvider = Ioc.Default.GetRequiredService<ICountryProvider>();
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly ITinyMessengerHub _messageService = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IOrderService _orderService = Ioc.Default.GetRequiredService<IOrderService>();
        private readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        private readonly IControlStyleProvider _controlStyleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
        private readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        private readonly ITrackingService _trackingService = Ioc.Default.GetRequiredService<ITrackingService>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly AlmeTix.Shared.AppReviewService.IAppReviewService _appReviewService = Ioc.Default.GetRequiredService<AlmeTix.Shared.AppReviewService.IAppReviewService>();
        private readonly IKeyValueStorageService _keyValueStorageService = Ioc.Default.GetRequiredService<IKeyValueStorageService>();

        private int ShoppingListCount { get; set; }

        private KeywordSearchPhoneFragment keywordSearchFragment = new KeywordSearchPhoneFragment();

        public string RateThisApplication;
        public TextView ToolbarTitleText;
        private ImageView logoImageView;
        private Toast exitToast;
        private long lastBackPressTime;
        private const long exitTimeMs = 2000;
        private bool drawerOpening;
        private bool deepLinkUsed;

        public ImageView searchImageButton;
        public ImageView bagImageButton;
        private bool keywordSearchVisible;

        private FrameLayout fullScreenContainer;
        private LinearLayout overlayLayout;
        private View nextLoadingSpinner;

        public ImageButton FavouritesImageButton;

        private FavouritesAlertViewDialog FavouritesAlertDialog;

        /// <summary>
        /// Set false by SetToolbarTitle when actions are disabled and set back to true by
        /// RemoveToolbarTitleText.
        /// </summary>
        private bool ActionsEnabled;

        private RelativeLayout.LayoutParams FavouritesTitleLayoutParams;
        private BrariTraWebFragment webFragment;
        private bool _isNavigatingToPdp;

        #endregion

        public FrameLayout BrariTraToolTipContainer;
        public ConstraintLayout BrariTraToolTipView;
        public ImageView BrariTraButton;
        public ImageView BrariTraButtonHintOval;
        private FrameLayout _adTrayLayout;
        private HomeFragment _homeFragment;
        private bool _searchResultOrientationChanged;
        /// <summary>
        /// When true, OnStart and OnResume return straight after their base calls. OnPause and
        /// OnStop do not check it and still run their removals.
        /// </summary>
        private bool _shouldLaunchSplashActivity;
        private bool orderTrackingDisplayOnNavBar;
        public ImageView TrackOrdersButton;
        private NavigationDrawerAdapter leftNavigationDrawAdapter;
        private NavigationDrawerMenuItem favouritesNavDrawMenuItem;
        private NavigationDrawerMenuItem changePinNavigationItem;
        /// <summary>
        /// Disposed in OnDestroy through a null-conditional call, so it is skipped if it was never
        /// assigned.
        /// </summary>
        private TinyMessenger.TinyMessageSubscriptionToken _disposeActivityMessageToken;
        private AlmeTix.Shared.SizeSelector.SizeSelectorViewModel _sizeSelectorViewModel;

        /// <summary>
        /// The field initializers above have already run here, so every service except the splash
        /// style applicator is resolved by now.
        /// </summary>
        public StartPhoneActivity()
        {
            splashViewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidSplashViewStyleApplicator>();
        }

        protected override int LayoutResource => Resource.Layout.StartPhoneActivity;

        /// <summary>
        /// Fills in the country only while it is null. It waits synchronously on the keychain's
        /// preferred country and normalises it with FixCountry. If FixCountry returns null, the
        /// first supported country is used, which throws if the supported list is empty.
        /// </summary>
        private void CheckCountry()
        {
            if (_clientSession.Country == null)
            {
                _clientSession.Country = _countryProvider.FixCountry(KeychainService.GetUserPreferredCountry().Result) ?? _countryProvider.GetSupportedCountries()[0];
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // dont save any instance states as it caused fragment manager bug where the fragments arent attached and fragment
            // button does not work when navigating
        }

        /// <summary>
        /// Adds a new HomeFragment to the Content container under the tag "HomeFragment".
        /// CommitAllowingStateLoss lets the commit go through even after the activity state has
        /// been saved. The ad tray is set up only when the "OsaBannerHomepage" feature is active,
        /// with TrayAdDismissed as its callback.
        /// </summary>
        private void SetUpUIElements()
        {
            _homeFragment = new HomeFragment();
            SupportFragmentManager.BeginTransaction()
                .Add(Resource.Id.Content,_homeFragment,"HomeFragment")
                .CommitAllowingStateLoss();
            if (_featureService.IsFeatureActive("OsaBannerHomepage"))
            {
                SetupHomepageAdTray(TrayAdDismissed);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_shouldLaunchSplashActivity) return;
            // Every start marks the PIN as required again, so PIN-protected content asks for the
            // PIN after the activity returns to the foreground.
            ClientSession.Current.IsPinRequired = true;
            // These watchers are removed in OnStop, so one registration exists for each started
            // period. Registering anywhere else would make the handlers fire more than once per
            // change.
            this.ViewModel.WatchProperty(nameof(this.ViewModel.IsBusy), this.HandleIsBusyChanged);
            this.ViewModel.WatchProperty(nameof(this.ViewModel.Navigation), this.HandleNavigationChanged);

            // The End drawer holds the bag. If it was left open, the bag is reloaded with false,
            // but only when contingency mode reports no issue.
            if (drawerLayout.IsDrawerOpen (GravityCompat.End) && _contingencyModeProvider.Value.State  == ContingencyState.NoIssue)    
            {
                shoppingBagPhoneFragment.InitShoppingBag(false);
            }

            // Both handlers are removed in OnStop. OnStop checks drawerLayout for null before
            // removing, but this line assumes it exists.
            drawerLayout.DrawerOpened += this.DrawerLayout_DrawerOpened;
            SupportFragmentManager.BackStackChanged += this.OnBackStackChanged;
        }

        public override void StartActivity(Intent intent)
        {
            // Bug - Observed on Android O
            // Stop Android O crashing when the target activity owns a transparent parent.
            // see ENHAPPS-3067 
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O && intent != null)
            {
                // This applies to every non-null intent on API 26 and later. Null intents go to
                // base unchanged.
                intent.RemoveFlags(ActivityFlags.LaunchAdjacent);
            }

            base.StartActivity(intent);
        }

        /// <summary>
        /// Becomes true only after HandleNavigationChanged registers a connected session. Nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool CanShowContingency { get; private set; }


        protected override void OnResume()
        {
            base.OnResume();
            if (_shouldLaunchSplashActivity) return;
            // The order matters: message subscriptions and the client session handler come first,
            // then orientation and the backgrounding of PIN or card fragments. Deep link readiness
            // is confirmed next, and InitSessionComplete runs last.
            DoMessageSubscriptions();
            ClientSession.Current.PropertyChanged += this.ClientSession_PropertyChanged;
            RequestedOrientation = this.AppOrientation;
            BackgroundBraritra();
            DeepLinkService.ConfirmIfDeepLinkReady();

            InitSessionComplete();
        }

        protected override void OnPause()
        {
            // Runs again on pause, so PIN or card fragments are already popped and the PIN flag is
            // set before the app leaves the foreground.
            BackgroundBraritra();
            RequestedOrientation = this.AppOrientation;
            ClientSession.Current.PropertyChanged -= this.ClientSession_PropertyChanged;
            // Does nothing when the bag fragment or its view model has not been created yet.
            shoppingBagPhoneFragment?.ViewModel?.UnsubscribeFromMessages();
            base.OnPause();
        }

        /// <summary>
        /// Undoes the OnStart registrations. Only the drawer handler removal is guarded against a
        /// null drawerLayout.
        /// </summary>
        protected override void OnStop()
        {
            this.ViewModel.UnwatchProperty(nameof(this.ViewModel.IsBusy), this.HandleIsBusyChanged);
            this.ViewModel.UnwatchProperty(nameof(this.ViewModel.Navigation), this.HandleNavigationChanged);
            SupportFragmentManager.BackStackChanged -= this.OnBackStackChanged;
            if (drawerLayout != null)
            {
                drawerLayout.DrawerOpened -= this.DrawerLayout_DrawerOpened;
            }

            base.OnStop();
        }

        protected override void OnDestroy()
        {
            _disposeActivityMessageToken?.Dispose();
            base.OnDestroy();
        }

        protected ToolbarCompat Toolbar { get; set; }
        public ActionBarDrawerToggle DrawerToggle { get; set; }

        public override IToolbarUIController ToolbarController => this;

        /// <summary>
        /// The cast needs the toolbar's parent to be an AppBarLayout, otherwise it throws
        /// InvalidCastException. In fixed mode the app bar is collapsed, and ExitUntilCollapsed
        /// lets the toolbar scroll away only down to its minimum height. Otherwise EnterAlways
        /// brings it back on any downward scroll. Both modes snap to a fully shown or fully hidden
        /// position.
        /// </summary>
        public void ToggleToolbarScrolling(bool isFixedScrolling)
        {
            var layoutParam = (AppBarLayout.LayoutParams)Toolbar.LayoutParameters;

            if (isFixedScrolling)
            {
                appbarLayout.SetExpanded(false);
                layoutParam.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagSnap | AppBarLayout.LayoutParams.ScrollFlagExitUntilCollapsed | AppBarLayout.LayoutParams.ScrollFlagScroll;
            }
            else
            {
                layoutParam.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagSnap | AppBarLayout.LayoutParams.ScrollFlagEnterAlways | AppBarLayout.LayoutParams.ScrollFlagScroll;
            }
        }

        #region Braritra

        /// <summary>
        /// Acts only on the last fragment in the manager's list. A PinFragment is popped only if it
        /// is added and has child fragments, so a PinFragment with no children leaves everything as
        /// is. A CardFragment on top is always popped. In both popping cases a PinEntryMessage is
        /// published so listeners can ask for the PIN again.
        /// </summary>
        public void BackgroundBraritra()
        {
            ClientSession.Current.IsPinRequired = true;

            var activeFragment = SupportFragmentManager.Fragments.LastOrDefault() as PinFragment;
            if (activeFragment != null)
            {
                if (activeFragment.IsAdded && activeFragment.ChildFragmentManager.Fragments.Count > 0)
                {
                    PopBraritraFragments();
                    MessengerHub.PublishAsync<PinEntryMessage>(new PinEntryMessage());
                }
            }
            else if (SupportFragmentManager.Fragments.LastOrDefault() is CardFragment)
            {
                PopBraritraFragments();
                MessengerHub.PublishAsync<PinEntryMessage>(new PinEntryMessage());
            }
        }

        #endregion

        /// <summary>
        /// When disableActions is false, the buttons keep their current state and only the title is
        /// changed.
        /// </summary>
        public void SetToolbarTitle(string title, bool disableActions)
        {
            if (disableActions)
            {
                ActionsEnabled = false;
                // The bag icon and count use Invisible, which keeps their space in the toolbar
                // layout. The other controls use Gone, which removes them from layout.
                bagImageButton.Visibility = ViewStates.Invisible;
                bagItemCountTextView.Visibility = ViewStates.Invisible;
                searchImageButton.Visibility = ViewStates.Gone;

                // The spinner animation is cleared before the spinner is hidden so that it does
                // not keep animating while out of view.
                viewBagLoadingSpinner.ClearAnimation();
                viewBagLoadingSpinner.Visibility = ViewStates.Gone;
                FavouritesImageButton.Visibility = ViewStates.Gone;
                BrariTraButton.Visibility = ViewStates.Gone;
                TrackOrdersButton.Visibility = ViewStates.Gone;
            }
            AddToolbarTitleText(title);
        }

        /// <summary>
        /// Does nothing unless "EnhancedPLP" is active. Unlike SetToolbarTitle, it leaves
        /// ActionsEnabled, the bag, the search and favourites buttons untouched and hides only the
        /// BrariTra and track-orders buttons.
        /// </summary>
        public void SetPlpTitle(string title, bool disableActions)
        {
            if (_featureService.IsFeatureActive("EnhancedPLP"))
            {
                if (disableActions)
                {
                    BrariTraButton.Visibility = ViewStates.Gone;
                    TrackOrdersButton.Visibility = ViewStates.Gone;
                }

                AddToolbarTitleText(title);
            }
        }

        /// <summary>
        /// Swaps the logo for a translated, styled title. A title whose translation equals
        /// "Favourites".Translate() is centred. Any other title gets start alignment and zero
        /// padding, which undoes a centring left by an earlier call.
        /// </summary>
        public void AddToolbarTitleText(string title)
        {
            ToolbarTitleText.Visibility = ViewStates.Visible;
            ToolbarTitleText.Text = _translationProvider.Translate(title);
            // Set before the comparison below. For the favourites title, CenterToolbarTitleText
            // may override it.
            ToolbarTitleText.Gravity = GravityFlags.Start;
            logoImageView.Visibility = ViewStates.Gone;
            _labelStyleApplicator.ApplyStyle(ToolbarTitleText, "NMLTitleLabel");
            if (ToolbarTitleText.Text == "Favourites".Translate())
            {
                CenterToolbarTitleText(false);
            }
            else
            {
                ResetTitleTextLayout();
            }

            // Runs after the title layout is settled, for every title.
            SetToolbarNavigationIconColour();
        }

        /// <summary>
        /// Restores the logo-with-actions toolbar. When checkout is disabled, the bag views are
        /// left in whatever state they had and are not hidden here.
        /// </summary>
        public void RemoveToolbarTitleText()
        {
            ActionsEnabled = true;
            searchImageButton.Visibility = ViewStates.Visible;
            if (ClientSession.Current.IsCheckoutEnabled)
            {
                bagImageButton.Visibility = ViewStates.Visible;
                bagItemCountTextView.Visibility = ViewStates.Visible;
            }

            ToolbarTitleText.Text = string.Empty;
            ToolbarTitleText.Visibility = ViewStates.Gone;
            logoImageView.Visibility = ViewStates.Visible;
            UpdateBrariTraButtonVisibility(true);
            UpdateOrderTrackingVisibility(true);
            // Shown only when a favourites feature is active and the app value also allows the nav
            // icon. If either is false, the button is Gone.
            FavouritesImageButton.Visibility = (_featureService.IsAnyFavouritesFeatureActive()
                                                && _valueProvider.FavouritesNavIconVisible)
                ? ViewStates.Visible
                : ViewStates.Gone;
        }

        private void HandleIsBusyChanged()
        {
            // The watcher may fire on any thread, and the splash views can only be changed on the
            // UI thread. RunOnUiThread runs the call immediately if it is already on that thread.
            this.RunOnUiThread(this.RemoveSplashIfNotBusy);
        }

        /// <summary>
        /// The first navigation value creates the navigation bar fragment with that value, and
        /// later values update the existing fragment. Because this is async void, the watcher does
        /// not wait for the session registration below.
        /// </summary>
        private async void HandleNavigationChanged()
        {
            if (this.navigationBarFragment == null)
            {
                this.navigationBarFragment = new NavigationBarFragment();
                this.navigationBarFragment.ViewModel.Navigation = this.ViewModel.Navigation;
            }
            else
            {
                navigationBarFragment.UpdateNavigation(ViewModel.Navigation);
            }

            ((BiometricService)Ioc.Default.GetRequiredService<IBiometricService>()).Init(this);

            // Added to the Header container only while the activity is not finishing and the
            // fragment is not already added, so repeated navigation changes do not add a second
            // copy.
            if (!IsFinishing && !navigationBarFragment.IsAdded)
            {
                FragmentTransaction transaction = this.SupportFragmentManager.BeginTransaction();
                transaction.Add(Resource.Id.Header, this.navigationBarFragment, nameof(NavigationBarFragment));
                transaction.CommitAllowingStateLoss();
            }

            // The session is registered before the bag state is refreshed. Only after that is
            // contingency display allowed.
            if (_clientSession.IsConnected)
            {
                await RegisterUserSession();
                shoppingBagPhoneFragment.UpdateBagSessionState();
                CanShowContingency = true;
            }

            // Contingency UI is asked to show or hide only when the state is something other than
            // NoIssue.
            if (_contingencyModeProvider.Value.State != ContingencyState.NoIssue)
            {
                _contingencyModeProvider.Value.ShowOrHideIfNeeded();
            }
        }

        /// <summary>
        /// Calls InitAsync only when no current session exists, so repeated navigation changes do
        /// not start the session again.
        /// </summary>
        private async Task RegisterUserSession()
        {
            if (ClientSession.Current?.CurrentSession == null)
            {
                await ClientSession.Current?.InitAsync();
            }
        }

        /// <summary>
        /// Reverses the centring: no padding, start gravity and view-start alignment.
        /// </summary>
        private void ResetTitleTextLayout()
        {
            ToolbarTitleText.SetPadding(0, 0, 0, 0);
            ToolbarTitleText.Gravity = GravityFlags.Start;
            ToolbarTitleText.TextAlignment = TextAlignment.ViewStart;
        }

        /// <summary>
        /// Returns early while the splash is already hidden or the view model is busy. Otherwise it
        /// hides the splash and sets Branch's identity to the advertising id, then schedules
        /// SetBranchIdentity and tags the launch event.
        /// </summary>
        private async void RemoveSplashIfNotBusy()
        {
            if (this._splashVisible == false || this.ViewModel.IsBusy == true )
            {
                return;
            }

            View splashViewFlashScreenView = this.FindViewById<View>(Resource.Id.splashBackgroundView);
            if (splashViewFlashScreenView is { })
            {
                // Setting the layer type to None drops any hardware layer the splash background
                // was using before it is hidden.
                splashViewFlashScreenView.SetLayerType(LayerType.None, null);
            }
            RelativeLayout splashScreen = this.FindViewById<RelativeLayout>(Resource.Id.splashContainer);
            if (splashScreen is { })
            {
                splashScreen.Visibility = ViewStates.Gone;
            }

            // Cleared before the await, so a busy change that arrives during the id lookup returns
            // at the guard above.
            this._splashVisible = false;
            // Runs on a worker thread because Google Play services does not allow the advertising
            // id lookup on the main thread. A missing context, a null id or any exception all give
            // an empty string.
            var googleAdvertisingIdInfo = await Task.Run(() =>
            {
                var context = ApplicationContext;
                if (context != null)
                {
                    try
                    {
                        return AdvertisingIdClient.GetAdvertisingIdInfo(ApplicationContext).Id ?? "";
                    }
                    catch
                    {
                        return String.Empty;
                    }
                }

                return String.Empty;
            });

            try
            {
                // The id can be an empty string at this point. Only BranchException is caught and
                // logged; other exceptions escape this async void method.
                Branch.GetInstance().SetIdentity(googleAdvertisingIdInfo);
            }
            catch (BranchException branchException)
            {
                _loggingProvider.TrackError(branchException);
            }

            // Not awaited, so "App Launched" is tagged without waiting for this second identity
            // attempt.
            SetBranchIdentity().FireAndForget();
            AnalyticsService.TagEvent("App Launched");
        }
        
        /// <summary>
        /// Sets the identity only when the looked-up id is not blank. A BranchException from
        /// SetIdentity is logged by the inner catch. Any other failure resets the identity to an
        /// empty string and is logged by the outer catch.
        /// </summary>
        private async Task SetBranchIdentity()
        {
            await Task.Run(() =>
            {
                var context = ApplicationContext;
                if (context != null)
                {
                    try
                    {
                        var advertisingIdInfo = AdvertisingIdClient.GetAdvertisingIdInfo(ApplicationContext);
                        if (advertisingIdInfo != null)
                        {
                            var googleAdvertisingIdInfo = advertisingIdInfo?.Id ?? "";
                            if (!string.IsNullOrWhiteSpace(googleAdvertisingIdInfo))
                            {
                                try
                                {
                                    Branch.GetInstance().SetIdentity(googleAdvertisingIdInfo);
                                }
                                catch (BranchException branchException)
                                {
                                    _loggingProvider.TrackError(branchException);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Branch.GetInstance().SetIdentity(string.Empty);
                        _loggingProvider.TrackError(e);
                    }
                }
            });
        }

        /// <summary>
        /// Sends a non-blank advertising id to Firebase as a "gaid" event. A null context, a null
        /// id or a blank id sends nothing, and exceptions are swallowed.
        /// </summary>
        private async Task TrackGaIdAsync()
        {
            await Task.Run(() =>
            {
                var context = ApplicationContext;
                if (context != null)
                {
                    try
                    {
                        var advertisingIdInfo = AdvertisingIdClient.GetAdvertisingIdInfo(ApplicationContext);
                        if (advertisingIdInfo != null)
                        {
                            var googleAdvertisingIdInfo = advertisingIdInfo?.Id ?? "";
                            if (!string.IsNullOrWhiteSpace(googleAdvertisingIdInfo))
                            {
                                AnalyticsService.SendEventToFirebase("gaid", "gaid", googleAdvertisingIdInfo);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        #region Top header

        /// <summary>
        /// Fires for either drawer and clears drawerOpening in both cases. The "cart" quicklink
        /// event is sent only when the End (bag) drawer is the one open.
        /// </summary>
        protected void DrawerLayout_DrawerOpened(object sender, DrawerLayout.DrawerOpenedEventArgs e)
        {
            drawerOpening = false;

            if (drawerLayout.IsDrawerOpen(GravityCompat.End))
            {
                AnalyticsService.SendEventToFirebase("header", "nav_quicklink_name", "cart");
            }
        }
        #endregion

        /// <summary>
        /// Attaches only when a session already exists. If the session is created later, this must
        /// be called again to receive its changes.
        /// </summary>
        private void AttachCurrentSessionWatchers()
        {
            if (ClientSession.Current.CurrentSession != null)
            {
                ClientSession.Current.CurrentSession.PropertyChanged += this.CurrentSession_PropertyChanged;
            }
        }

        /// <summary>
        /// Bag and BagUpdateInProgress changes refresh the bag icon on the UI thread.
        /// SetUserProperties runs for every property change, on the thread that raised the event.
        /// </summary>
        private void CurrentSession_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ClientSession.Current.CurrentSession.Bag)
                || e.PropertyName == nameof(ClientSession.Current.CurrentSession.BagUpdateInProgress))
            {
                this.RunOnUiThread(this.UpdateBagIconState);
            }

            SetUserProperties();
        }
    }
}
