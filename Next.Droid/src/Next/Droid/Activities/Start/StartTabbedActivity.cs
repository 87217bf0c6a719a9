/*
 * Builds and runs the phone start screen as a tabbed activity. On creation it styles the splash,
 * makes sure the client session has a country, builds the toolbar and drawer controllers, and
 * wires the bottom navigation bar. SetUpUIElements then creates one full-size frame for each
 * bottom-menu item, adds a tab fragment to each frame in a single transaction and shows only the
 * first one. On resume it watches two view-model properties: IsBusy drives splash removal, and
 * Navigation drives the navigation-bar fragment, session registration and bag initialisation. The
 * active tab controller is shared state that OnStart, OnResume and the toolbar synchronisation
 * helper all read, so SetUpUIElements must run before any of them.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Java.Lang;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Platform.Android;
using ZXing.Mobile;
using AndroidApp = Android.App.Application;
using View = Android.Views.View;
using AndroidX.AppCompat.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Navigation;
using AndroidX.Navigation.UI;
using AndroidX.Navigation.Fragment;
using Google.Android.Material.AppBar;
using Next.Droid.UIControllers;
using Next.Droid.Fragments.Home;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Favourites.Phone;
using Next.Droid.Fragments.SizingGuide;
using Next.Droid.Fragments.KeywordSearch;
using Next.Droid.Fragments.Web;
using Next.Droid.Fragments.BarcodeScanner;
using Next.Droid.Dialogs.Favourites;
using Next.Droid.Fragments;
using Next.Droid.Fragments.CMSStorefront;
using Next.Droid.Fragments.NewMenuLayout;
using Next.Droid.Platform.Infrastructure;
using Next.Droid.Platform.Interfaces;
using Next.Droid.Platform.Services;
using Next.Droid.Adapters.Favourites.Phone;
using AndroidX.Fragment.App;
using TinyMessenger;
using Square.OkHttp3;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.SizingGuide;
using AlmeTix.Android.Views;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.AppReviewService;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.SizeSelector;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using TelmeZo.ViewModels;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using TelmeZo;
using Prisatix.Xamarin;
using AlmeTix.Shared.Constants;
using String = System.String;
using Org.Json;
using AlmeTix.Android.Extensions;
using AlmeTix.Shared.Models.International;
using Android.Views.InputMethods;

namespace Next.Droid.Activities.Start
{
    [Activity(Label = "Next"
         , Exported = true
         , Icon = "@mipmap/ic_launcher"
         , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    [IntentFilter(new[] { "android.intent.action.VIEW" }, DataScheme = "nxt", DataHost = "phone", DataPaths = new[] { "/home", "/account", "/continueshopping" }, Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" })]
    public partial class StartTabbedActivity : StartBaseActivity,
        View.IOnClickListener,
        NavigationBarView.IOnItemSelectedListener
    {
        #region Class Variables

        // Each tab frame gets the id BaseTabId plus its menu index. For example, the item at index
        // 2 gets frame id 102, and its fragment is tagged "Tab 102".
        private const int BaseTabId = 100;
        private NavController _navController;
        private NavigationBarFragment _navigationBarFragment;
        private ShoppingBagPhoneFragment _shoppingBagPhoneFragment;
        private PhoneSizingGuideWebFragment _sizingGuideWebFragment;
        private BarcodeScannerFragment _barcodeScannerFragment;
        // Resolved on the first read of Value, not when the activity is constructed. It is first
        // read after a navigation change, when the contingency state is checked.
        private readonly Lazy<IContingencyModeProvider> _contingencyModeProvider
            = new Lazy<IContingencyModeProvider>(() => AlmeTix.Shared.Ioc.Default.GetRequiredService<IContingencyModeProvider>());

        // Only read when OnCreate registers the fragment lifecycle callbacks, so the service is
        // resolved at that point.
        private readonly Lazy<IFragmentProvider> _fragmentProvider
            = new Lazy<IFragmentProvider>(() => AlmeTix.Shared.Ioc.Default.GetRequiredService<IFragmentProvider>());

        // This field and the ones below are resolved from the shared container when Android
        // constructs the activity, so each of these services must already be registered by then.
        private readonly AlmeTix.Shared.Providers.Interfaces.IAnalyticsService _analyticsService
            = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.Interfaces.IAnalyticsService>();

        private readonly IFeatureService _featureService
        = AlmeTix.Shared.Ioc.Default.GetRequiredService<IFeatureService>();

        private readonly ITranslationProvider _translationProvider
            = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITranslationProvider>();

        private readonly IClientSession _clientSession
            = AlmeTix.Shared.Ioc.Default.GetRequiredService<IClientSession>();

        private readonly IAppValueProvider _valueProvider
            = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAppValueProvider>();

        // Used through Construct to build controllers that also take activity-specific arguments,
        // such as this activity and the application context.
        private readonly IServiceProvider _serviceProvider
            = AlmeTix.Shared.Ioc.Default.GetRequiredService<IServiceProvider>();

        private readonly IZendeskUrlProvider _zendeskUrlProvider =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<IZendeskUrlProvider>();
        private readonly ICountryProvider _countryProvider =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<ICountryProvider>();
        private readonly IEssentials _essentials =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<IEssentials>();
        private readonly ICmsUrlProvider _cmsUrlProvider =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        private readonly ICatalogueService _catalogueService =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<ICatalogueService>();
        private readonly IFirebaseStrings _firebaseStrings =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<IFirebaseStrings>();
        private readonly AlmeTix.Shared.PlatformServices.IAccessibilityService _accessibilityService =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.PlatformServices.IAccessibilityService>();
        private readonly ISizingGuideFragmentFactory _sizingGuideFragmentFactory =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<ISizingGuideFragmentFactory>();
        private readonly IAppReviewService _appReviewService =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<IAppReviewService>();
        private readonly IKeyValueStorageService _keyValueStorageService =
            AlmeTix.Shared.Ioc.Default.GetRequiredService<IKeyValueStorageService>();
        // Starts true because the splash container is showing when the activity is first created.
        private bool _splashVisible = true;

        // Properties

        protected override int LayoutResource => Resource.Layout.activity_start_tabbed;
        // Returns null until OnCreate constructs the toolbar controller.
        public override IToolbarUIController ToolbarController => _toolbarController;
        public MenuDrawerUIController DrawerController { get; private set; }
        public bool TabBarInitComplete { get; private set; }
        public DownloadManager.Request PendingWebViewRequest { get; set; }
        // Holds the id of the home tab's frame once SetUpUIElements has run. Until then it keeps
        // the int default of zero.
        public int HomeFragmentId { get; private set; }
        private FrameLayout _fullScreenContainer;
        private FrameLayout _mainView;
        private LinearLayout _overlayLayout;
        private View _nextLoadingSpinner;

        private FavouritesAlertViewDialog _favouritesAlertDialog;

        private BottomNavigationView _bottomNavigationView;
        private ITinyMessage _pendingAccountPostLoginMessage;

        // New Fragment Management changes
        private List<IFragmentNavigationController<AndroidX.Fragment.App.Fragment>> _fragmentNavigationControllers;
        // The controller whose frame is visible. SetUpUIElements sets it to the first controller
        // in the list, and the lifecycle methods use it to reach the visible fragment.
        private IFragmentNavigationController<AndroidX.Fragment.App.Fragment> _activeFragmentNavigationController;
        private NavHostFragment _navHostFragment;

        private int? _currentlySelectedTabId;
        private SizeSelectorViewModel _sizeSelectorViewModel;
        private readonly IAndroidSplashViewStyleApplicator _splashViewStyleApplicator;
        private readonly IControlStyleProvider _controlStyleProvider;

        private bool _isNavigatingToPdp;
        private TinyMessageSubscriptionToken _disposeActivityMessageToken;
        private string _orderTrackingTargetUrl;
        private bool _isTargetUrlMyAccountCredit;
        private string _deeplinkTargetUrl;
        private RedirectData _redirectData;
        private bool _shouldReloadWebview;

        private ToolbarUIController _toolbarController;

        #endregion

        #region LifeCycle

        // Resolves the two style services here because OnCreate uses them immediately to style the
        // splash.
        public StartTabbedActivity()
        {
            _splashViewStyleApplicator = AlmeTix.Shared.Ioc.Default
                .GetRequiredService<IAndroidSplashViewStyleApplicator>();
            _controlStyleProvider = AlmeTix.Shared.Ioc.Default
                .GetRequiredService<IControlStyleProvider>();
            _currentlySelectedTabId = null;
        }

        // The order of steps matters. The fragment factory is set before any fragment lookup. The
        // toolbar controller is built before its height is used for padding. The bottom navigation
        // view is found and wired before SetUpUIElements walks through its menu.
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ViewModel.ScreenName = "StartPhoneActivity";
            // Set before FindFragmentById and the tab transaction, so that fragments the manager
            // instantiates are created through this factory.
            SupportFragmentManager.FragmentFactory = new ValvaVexFragmentFactory();

            // The null check stops a repeat call from adding a second subscription to
            // DisposeActivityMessage.
            if (_disposeActivityMessageToken == null)
            {
                _disposeActivityMessageToken = MessengerHub.Subscribe<DisposeActivityMessage>(DisposeActivityMessageReceived);
            }

            ShoppingBagViewModel = AlmeTix.Shared.Ioc.Default.GetRequiredService<ShoppingBagViewModel>();

            _splashViewStyleApplicator.ApplyStyle(this,
                "SplashView",
                Next.Droid.Resource.Id.splash_container,
                Next.Droid.Resource.Id.loadingSpinnerSplash,
                null);

            // The container colour comes from the same SplashView style. The null-conditional
            // skips the colour when the layout has no such container.
            var splashStyle = _controlStyleProvider.GetStyle<SplashViewControlStyle>("SplashView");
            var splashView = FindViewById<RelativeLayout>(Next.Droid.Resource.Id.loadingSpinnerContainer);
            splashView?.SetBackgroundColor(splashStyle.BackgroundColor.ToAndroid());

            FindViewById<RelativeLayout>(Next.Droid.Resource.Id.inburgerLayout).Visibility = ViewStates.Visible;

            _mainView = FindViewById<FrameLayout>(Resource.Id.mainFrame);
            _fullScreenContainer = FindViewById<FrameLayout>(Resource.Id.fullScreenContainer);
            _overlayLayout = FindViewById<LinearLayout>(Resource.Id.overlayLayout);

            // When the session has no country, the stored preferred country is passed to the
            // country provider to fix. If that gives null, a fallback United Kingdom country is
            // built with a single English language that is both default and selected. Its flag URL
            // depends on whether the realm name matches exactly.
            if (_clientSession.Country == null)
            {
                var country = _countryProvider.FixCountry(KeychainService.GetUserPreferredCountry().Result);
                if (country == null)
                    country = new Country
                    {
                        Name = "United Kingdom",
                        CountryCode = "gb",
                        Languages = new List<Language>
                        {
                            new Language
                            {
                                IsDefault = true,
                                IsSelected = true,
                                LanguageCode = "en-gb",
                                LanguageTitle = "English"
                            }
                        },
                        BaseUrl = "https://api.storefront.example/api",
                        FlagImgUrl =  _valueProvider.RealmName.Equals("next", StringComparison.Ordinal) ? "https://xcdn.storefront.example/International/flags/UK.png" : "https://cdn.retailplatform.example/International/flags/UK.png"
                    };
                _clientSession.Country = country;
            }


            // Any exception from scanner initialisation is discarded, so startup continues without
            // the scanner being initialised.
            try
            {
                MobileBarcodeScanner.Initialize(Application);
            }
            catch { }


            // Initialise Controls
            PrimaryNavFrame = FindViewById<FrameLayout>(Resource.Id.primaryNavFrame);
            // Looks up the bag fragment that the layout declares, by its view id.
            _shoppingBagPhoneFragment = (ShoppingBagPhoneFragment)SupportFragmentManager.FindFragmentById(Resource.Id.shoppingBagFragment);

            if (_toolbarController?.Toolbar != null)
            {
                // Set supporting ActionBar
                SetSupportActionBar(_toolbarController.Toolbar);
            }

            // Each toolbar button handler is passed as an Action, so a click on a toolbar button
            // calls back into the matching method on this activity.
            _toolbarController = _serviceProvider.Construct<ToolbarUIController>(this,
                                                         AndroidApp.Context,
                                                         new Action(CogToolbarButton_Click),
                                                         new Action(OrderTrackingToolbarButton_Click),
                                                         new Action(BrariTraToolbarButton_Click),
                                                         new Action(BellButton_Click));

            // Built with this activity and the application context, like the toolbar controller
            // above.
            DrawerController = _serviceProvider.Construct<MenuDrawerUIController>(this, AndroidApp.Context);
            // Pads the full-screen container at the top by the toolbar's layout height. This needs
            // the controller built just above, because it reads the toolbar through that
            // controller.
            _fullScreenContainer.SetPadding(0, _toolbarController.Toolbar.LayoutParameters.Height, 0, 0);

            // Watchers and the asynchronous configuration only start when a session already
            // exists. FireAndForget lets OnCreate carry on without awaiting the configuration.
            if (_clientSession?.CurrentSession != null)
            {
                AttachCurrentSessionWatchers();

                ConfigureExponeaAsync()
                    .FireAndForget();
            }

            // The false argument limits the callbacks to fragments that this manager holds
            // directly, not to their child fragments.
            SupportFragmentManager.RegisterFragmentLifecycleCallbacks(
                new FormsAwareFragmentLifecycleCallbacks(_fragmentProvider.Value), false);

            _bottomNavigationView = _bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.navigation);
            // This activity handles selection of a new item. Reselecting the current tab goes to
            // the separate ItemReselected handler.
            _bottomNavigationView.SetOnItemSelectedListener(this);
            _bottomNavigationView.ItemReselected += BottomNavigationViewOnItemReselected;
            _navController = _navHostFragment?.NavController;

            // Session setup completes before the tab frames are built.
            InitSessionComplete();

            // Runs last because it needs the bottom navigation view, the main frame and
            // PrimaryNavFrame found earlier in this method.
            SetUpUIElements();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
        }

        // Loads the favourites shopping list first when any favourites feature is on, so the badge
        // sees current data. The view chain treats the first child of the bar as the menu view and
        // takes its child at index 1 as the item that receives the favourites badge. The
        // null-conditionals leave itemView null if the bar or menu view is missing, and then no
        // badge is added. The bag badge is set up after that.
        private async Task SetUpBottomNavigationBadges()
        {
            // Skips the favourites load entirely when no favourites feature is active.
            if (_featureService.IsAnyFavouritesFeatureActive())
            {
                await AlmeTix.Shared.Ioc.Default.GetRequiredService<FavouritesDataContext>().GetShoppingList();
            }
            var itemView = (BottomNavigationItemView)((BottomNavigationMenuView)_bottomNavigationView?.GetChildAt(0))?.GetChildAt(1);
            FavouritesBadgeViewModel badgeVm =
                ServiceProvider.Construct<FavouritesBadgeViewModel>();

            // The badge view gets the application context, its view model and this activity.
            var favouritesBadgeView = ServiceProvider.Construct<FavouritesBadgeView>(AndroidApp.Context, badgeVm, this);
            if (itemView != null)
            {
                itemView.AddView(favouritesBadgeView);
            }

            SetUpBagBadgeBasedOnActiveFeatures();
        }

        // Builds one frame per bottom-menu item inside the main frame. Each frame is paired with a
        // tab controller that is also the tab's fragment.
        private void SetUpUIElements()
        {
            // Retrieves the height of the navigation bar.
            int navigationBarHeight = this.Resources.GetDimensionPixelSize(this.Resources.GetIdentifier("design_bottom_navigation_height", "dimen", Application.PackageName));

            // The list order follows menu order, which is why the first entry becomes the active
            // tab at the end.
            _fragmentNavigationControllers = new List<IFragmentNavigationController<AndroidX.Fragment.App.Fragment>>();

            for (int i = 0; i < _bottomNavigationView.Menu.Size(); i++)
            {
                var menuItem = _bottomNavigationView.Menu.GetItem(i);

                FrameLayout viewPort = new FrameLayout(this);
                // ScrollingViewBehavior places the frame below the app bar inside the coordinator
                // layout.
                CoordinatorLayout.LayoutParams layoutParams = new CoordinatorLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                layoutParams.Behavior = new AppBarLayout.ScrollingViewBehavior();
                layoutParams.BottomMargin = navigationBarHeight;
                viewPort.Id = BaseTabId + i;

                // Menu items are mapped to tab types by resource id, and the matching fragment
                // type is chosen for each id.
                if (menuItem.ItemId == Next.Droid.Resource.Id.navigation_home)
                {
                    HomeFragmentId = viewPort.Id;
                    SetMenuItemContentDescription(menuItem, _translationProvider.Translate("Home"));
                    // The trailing true is passed for the home, favourites, search and bag tabs.
                    // The account tab uses the three-argument form.
                    _fragmentNavigationControllers.Add(
                        new FragmentNavigationController<HomeFragment>(ValvaVexTab.Home,
                                                                viewPort,
                                                                menuItem,
                                                                true));
                }
                else if (menuItem.ItemId == Next.Droid.Resource.Id.navigation_favourites)
                {
                    SetMenuItemContentDescription(menuItem, _translationProvider.Translate("Favourites"));
                    _fragmentNavigationControllers.Add(
                        new FragmentNavigationController<FavouritesPhoneFragment>(ValvaVexTab.Favourites,
                                                                viewPort,
                                                                menuItem,
                                                                true));
                }
                else if (menuItem.ItemId == Next.Droid.Resource.Id.navigation_search)
                {
                    // With NewMenuLayout on, the search slot becomes a Shop tab with its own icon
                    // and a departments fragment. Otherwise it hosts keyword search. Both versions
                    // register as ValvaVexTab.Search.
                    if (_featureService.IsFeatureActive("NewMenuLayout"))
                    {
                        SetMenuItemContentDescription(menuItem, _translationProvider.Translate("Shop"));
                        menuItem.SetIcon(Resource.Drawable.next_ic_shop);
                        _fragmentNavigationControllers.Add(
                        new FragmentNavigationController<NMLDepartmentsFragment>(ValvaVexTab.Search,
                                                                viewPort,
                                                                menuItem,
                                                                true));

                    }
                    else
                    {
                        SetMenuItemContentDescription(menuItem, _translationProvider.Translate("Search"));
                        _fragmentNavigationControllers.Add(
                        new FragmentNavigationController<KeywordSearchPhoneFragment>(ValvaVexTab.Search,
                                                                viewPort,
                                                                menuItem,
                                                                true));

                    }
                }
                else if (menuItem.ItemId == Next.Droid.Resource.Id.navigation_account)
                {
                    SetMenuItemContentDescription(menuItem, _translationProvider.Translate("Account"));
                    _fragmentNavigationControllers.Add(
                        new FragmentNavigationController<MyAccountWebFragment>(ValvaVexTab.MyAccount,
                                                                viewPort,
                                                                menuItem));

                    // The account tab also reserves the height of the primary navigation frame.
                    // The height is still zero during OnCreate, so the margin is updated again
                    // whenever the frame is laid out.
                    layoutParams.BottomMargin += PrimaryNavFrame.Height;
                    // The equality check stops repeated updates once the margin already matches.
                    // Post defers setting the layout params until after the current layout pass.
                    // For example, a bar height of 56 and a frame height of 48 give a margin of
                    // 104.
                    PrimaryNavFrame.LayoutChange += (sender, args) =>
                    {
                        var marginParams = viewPort.LayoutParameters as ViewGroup.MarginLayoutParams;
                        int bottomMargin = navigationBarHeight + PrimaryNavFrame.Height;
                        if (marginParams != null && marginParams.BottomMargin != bottomMargin)
                        {
                            marginParams.BottomMargin = bottomMargin;
                            viewPort.Post(() => viewPort.LayoutParameters = marginParams);
                        }
                    };
                }
                else if (menuItem.ItemId == Next.Droid.Resource.Id.navigation_bag)
                {
                    SetMenuItemContentDescription(menuItem, _translationProvider.Translate("Bag"));
                    _fragmentNavigationControllers.Add(
                        new FragmentNavigationController<ShoppingBagPhoneFragment>(ValvaVexTab.Bag,
                                                                viewPort,
                                                                menuItem,
                                                                true));
                }

                // Each frame is added with its own params, so the account frame's extra margin
                // applies only to that tab.
                _mainView.AddView(viewPort, layoutParams);
            }

            // All tab fragments are added in one transaction. Each fragment goes into its own
            // frame and is tagged with that frame's id.
            var transaction = SupportFragmentManager.BeginTransaction();

            foreach (IFragmentNavigationController<AndroidX.Fragment.App.Fragment> fnc in _fragmentNavigationControllers)
            {
                // The controller object itself is added as the fragment.
                var fragment = fnc as AndroidX.Fragment.App.Fragment;
                transaction.Add(fnc.ParentViewPort.Id, fragment, $"Tab {fnc.ParentViewPort.Id}");
            }

            // Commit schedules the transaction, so the fragments are attached after this method
            // returns rather than immediately.
            transaction.Commit();

            // Hides all the fragments.
            _fragmentNavigationControllers.ForEach(fnc => { fnc.ParentViewPort.Visibility = ViewStates.Invisible; });

            // Sets the current fragment to the home page.
            _activeFragmentNavigationController = _fragmentNavigationControllers.First();
            // The first menu item's tab becomes active. First() throws if the menu produced no
            // controllers.
            _activeFragmentNavigationController.ParentViewPort.Visibility = ViewStates.Visible;
        }

        private void SetMenuItemContentDescription(IMenuItem menuItem, string contentDescription)
        {
            // MenuItem content descriptions are only set on API 26 and later. On older versions
            // this method does nothing.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                menuItem.SetContentDescription(contentDescription);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Lets the visible tab prepare before it appears. The null-conditional covers the case
            // where no controller is active.
            _activeFragmentNavigationController?.ViewWillAppear();

            // AdjustNothing keeps the window from resizing or panning when the soft keyboard
            // opens.
            Window?.SetSoftInputMode(SoftInput.AdjustNothing);
            // Each start of the activity marks the PIN as required again.
            _clientSession.IsPinRequired = true;

        }

        private void HandleIsBusyChanged()
        {
            // Splash removal changes views, so it is run on the UI thread.
            RunOnUiThread(() =>
            {
                RemoveSplashIfNotBusy();
            });
        }

        private void HandleNavigationChanged()
        {
            // The watcher callback is synchronous, so the async handler is started without waiting
            // for it to finish.
            HandleNavigationChangedAsync().FireAndForget();
        }

        private async Task HandleNavigationChangedAsync()
        {

            // The navigation bar fragment is created on the first change and copies the view
            // model's navigation. Later changes only update the existing fragment.
            if (_navigationBarFragment == null)
            {
                this._navigationBarFragment = new NavigationBarFragment();
                _navigationBarFragment.ViewModel.Navigation = ViewModel.Navigation;
            }
            else
            {
                _navigationBarFragment.UpdateNavigation(ViewModel.Navigation);
            }

            // The biometric service is initialised with this activity through the concrete
            // BiometricService type, so the cast requires that registered implementation.
            var biometricService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IBiometricService>();
            ((BiometricService)biometricService).Init(this);

            // The fragment is added only once, and not while the activity is finishing.
            // CommitAllowingStateLoss lets the commit proceed even after the activity's state has
            // been saved.
            if (!this.IsFinishing && !_navigationBarFragment.IsAdded)
            {
                var ft = this.SupportFragmentManager.BeginTransaction();
                ft.Add(Resource.Id.primaryNavFrame, this._navigationBarFragment, "NavigationBarFragment");
                ft.CommitAllowingStateLoss();
            }

            // The user session is registered before the shopping bag initialises.
            await RegisterUserSession();
            await ShoppingBagViewModel?.InitAsync();

            // From this point contingency may be shown. The provider is only asked to show or hide
            // when its state reports something other than NoIssue.
            CanShowContingency = true;
            if (_contingencyModeProvider.Value.State != ContingencyState.NoIssue)
            {
                _contingencyModeProvider.Value.ShowOrHideIfNeeded();
            }
        }

        public override void StartActivity(Intent intent)
        {
            // On API 26 and later, the NewTask flag is cleared from every intent started through
            // this activity before it is passed on.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                intent.RemoveFlags(ActivityFlags.NewTask);
            }

            base.StartActivity(intent);
        }

        // Becomes true only after navigation handling has registered the session and initialised
        // the bag.
        public bool CanShowContingency { get; private set; }

        protected override void OnResume()
        {
            base.OnResume();

            // IsBusy changes drive splash removal, and Navigation changes drive the navigation bar
            // and session setup.
            ViewModel.WatchProperty(nameof(ViewModel.IsBusy), HandleIsBusyChanged);
            ViewModel.WatchProperty(nameof(ViewModel.Navigation), HandleNavigationChanged);

            // Subscribe to messaging
            DoMessageSubscriptions();

            // Session property changes are subscribed here on each resume.
            _clientSession.PropertyChanged += ClientSession_PropertyChanged;

            // Applies the app's required orientation every time the activity resumes.
            RequestedOrientation = AppOrientation;

            BackgroundBraritra();

            // When no tab is active, the Home tab is selected through the same handler a tap uses.
            // Its index in the controller list is used as the menu index.
            if (_activeFragmentNavigationController == null)
            {
                int selectedTab = _fragmentNavigationControllers.FindIndex(fnc => fnc.TabType == ValvaVexTab.Home);
                OnNavigationItemSelected(_bottomNavigationView.Menu.GetItem(selectedTab));
            }

            // Re-syncs the toolbar and navigation with whatever fragment is showing after resume.
            SynchroniseToolbarAndMegaNavForCurrentVisibleFragment();
        }

        private void SynchroniseToolbarAndMegaNavForCurrentVisibleFragment()
        {
            // Storefront and barcode scanner fragments are left as they are. Any other fragment is
            // synced only if it is a BaseFragment.
            if (_activeFragmentNavigationController.CurrentVisibleFragment is CMSStorefrontFragment || _activeFragmentNavigationController.CurrentVisibleFragment is BarcodeScannerFragment)
            {
                return;
            }
            (_activeFragmentNavigationController.CurrentVisibleFragment as BaseFragment)?.SynchroniseToolbarAndMegaNav();
        }

        #endregion
    }
}
