/*
 * Builds and runs the home screen, which shows one of three bodies chosen by the view model: a
 * native homepage run by a controller, a CMS page in a WebView, or a storefront image whose tap
 * areas map to category searches. The root view is inflated once and then reused; FindViewsById
 * caches the child views, and SetupUI picks the body and adds the category bar and footer child
 * fragments. Each resume adds property watchers that redraw the content and the promotional
 * banner, re-initialises the view model, restores child fragments, and starts the banner,
 * subscription and personalisation work. OnPause removes those watchers and detaches the subscribe
 * fragment. Links, hotspot taps and social buttons leave the screen through the message hub or
 * Android intents, and a dismissible cookie notice is laid over the activity's fragment container.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Android.Net;
using Bumptech.Glide;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using Firebase.Analytics;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Snackbar;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.Monetate;
using Next.Droid.Helpers;
using Next.Droid.KeepMeInTheLoop;
using Next.Droid.Platform.Controls;
using Next.Droid.WebViewClients;
using TelmeZo;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.Services;
using TelmeZo.ViewModels;
using TelmeZo.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Android.AndroidInterfaceImplementations;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Homepage;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.SocialMedia;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.SaleEvent.Banners;
using IBannerService = AlmeTix.Shared.SaleEvent.Banners.IBannerService;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace Next.Droid.Fragments.Home
{
    /// <summary>
    /// Bound to HomeViewModel through its base fragment type, which supplies ViewModel and the
    /// lifecycle, toolbar and ad hooks that this class overrides.
    /// </summary>
    public class HomeFragment : BaseViewModelFragment<HomeViewModel>,
                                IPersisted
    {
        /// <summary>
        /// Used as the Android view Id of the cookie overlay. ShowCookieMessageScreen uses it to
        /// spot an overlay already in the activity's fragment container, and
        /// HideCookieMessageScreen uses it to find the overlay and remove it.
        /// </summary>
        readonly int _cookieMessageViewTag = 1002;
        /// <summary>
        /// These services are resolved in field initialisers, so they are fetched whenever a
        /// fragment object is constructed, including when Android recreates one. The default
        /// container must be configured before then, because GetRequiredService throws when a
        /// registration is absent.
        /// </summary>
        readonly IPixelDipConverterProvider pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        readonly IImageMapProvider imageMapProvider = Ioc.Default.GetRequiredService<IImageMapProvider>();
        readonly IAndroidViewProvider androidViewProvider = Ioc.Default.GetRequiredService<IAndroidViewProvider>();
        readonly IFragmentProvider _fragmentProvider = Ioc.Default.GetRequiredService<IFragmentProvider>();
        readonly IClientSession clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly IAndroidViewStyleApplicator viewApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();
        readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        readonly IExponeaTrackingService _exponeaTrackingService = Ioc.Default.GetRequiredService<IExponeaTrackingService>();
        readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        readonly IBannerService _bannerService = Ioc.Default.GetRequiredService<IBannerService>();
        readonly IAdminService _adminService = Ioc.Default.GetRequiredService<IAdminService>();
        readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        readonly ICookieMessageService _cookieMessageService = Ioc.Default.GetRequiredService<ICookieMessageService>();
        readonly IKeepMeInTheLoopViewManager _keepMeInTheLoopViewManager = Ioc.Default.GetRequiredService<IKeepMeInTheLoopViewManager>();
        readonly IRealtimePersonalisationService _realtimePersonalisationService = Ioc.Default.GetRequiredService<IRealtimePersonalisationService>();
        RelativeLayout rootRelativeLayout;
        ImageView homePageImageView;
        /// <summary>
        /// Hotspot list for the storefront image, set only after Glide reports a successful load.
        /// It stays null until then, and the touch handler ignores taps while it is null.
        /// </summary>
        List<MapArea> imageMap;
        /// <summary>
        /// Coordinate base paired with imageMap: 1136 for landscape content and 640 for portrait.
        /// It is passed to each hotspot hit test and to the accessibility delegate.
        /// </summary>
        int imageMapCoordsRelativeTo;
        LinearLayout parentLinearLayout;
        LinearLayout homeSocialButtonsContainer;
        /// <summary>
        /// Promotional banner child fragment, created lazily when BannerContent changes and set
        /// back to null when the new content has no image URL.
        /// </summary>
        MonetateBannerFragment BannerView;
        LinearLayout headerBannerContainer;
        LinearLayout footerBannerContainer;
        FrameLayout monetateBannerContainer;
        BannerView _saleEventBannerView;
        KeepMeInTheLoopController _keepMeInTheLoopController;
        BannerView _bannerView;
        FrameLayout _keepMeInTheLoopBanner;
        MeasuredFormsContentViewGroup _keepMeInTheLoopBannerContainer;
        SubscribeController _subscribeController;
        MeasuredFormsContentViewGroup _subscribeContainer;
        NativeHomepageController _nativeHomepageController;
        FrameLayout _nativeHomepageView;
        MeasuredFormsContentViewGroup _nativeHomepageContainer;
        LinearLayout _ourSocialNetworksLayout;
        TextViewWithCustomFont _ourSocialNetworksTextView;
        TextViewWithCustomFont _callChargesTextView;
        IList<SocialMediaLink> socialMediaLinks;
        /// <summary>
        /// Category bar and footer child fragments created in SetupUI. They are kept so
        /// OnResumeAsync can add them back when their containers are empty, and they are null when
        /// the fragment provider could not create them.
        /// </summary>
        AndroidX.Fragment.App.Fragment categoryFragment;
        AndroidX.Fragment.App.Fragment footerFragment;
        public override bool IsRootPage
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The home page has no toolbar title, and OnResume also clears any title text already
        /// shown.
        /// </summary>
        public override string Title
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Spinner looked up in FindViewsById and made visible by SetupUI while content loads. The
        /// spinner removal extension on the root layout takes it away later.
        /// </summary>
        public NextLoadingSpinnerView LoadingSpinner { get; set; }
        protected override int LayoutResource
        {
            get { return Resource.Layout.Home; }
        }
        /// <summary>
        /// Ads are off for the native homepage; in other modes the base class decides.
        /// </summary>
        public override bool AdsSupported
        {
            get
            {
                return !ViewModel.IsNativeHomepage && base.AdsSupported;
            }
        }
        /// <summary>
        /// Whether a queue may be shown on this page comes from the app value provider, and
        /// QueueIsDismissible below keeps such a queue from being dismissed here.
        /// </summary>
        public override bool Queueable
        {
            get
            {
                return _valueProvider.QueueOnHomepage;
            }
        }
        public override bool QueueIsDismissible
        {
            get
            {
                return false;
            }
        }
        public HomeFragment() { }
        /// <summary>
        /// Stops the timer that runs from app start and starts the homepage load timer, which
        /// OnPause or the CMS finished callback stops. A non-empty ShowDate switches the view model
        /// into its time-release mode with that date.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            _loggingProvider.StopTimerAction("Timer.Homepage.StartToHomepage.FullyLoaded");
            _loggingProvider.StartTimerAction("Timer.Homepage.HomepageLoad.FullyLoaded");
            var appSettingsProvider = clientSession.ApplicationSettingsProvider;

            if (!string.IsNullOrEmpty(appSettingsProvider.ShowDate))
            {
                ViewModel.showTimeRelease = true;
                ViewModel.timeReleaseDate = appSettingsProvider.ShowDate;
            }

            // The CMS link callback set up in InitialiseCMSWebView uses this parser to classify
            // tapped URLs.
            _navigationUrlParserService = Ioc.Default.GetRequiredService<INavigationUrlParserService>();

            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Cached root view. OnCreateView returns it on every call after the first.
        /// </summary>
        View rootView;
        /// <summary>
        /// Only the first call inflates, looks up views and sets up the UI. Later calls return the
        /// same view tree, so its handlers, child views and loaded content are reused, and
        /// FindViewsById and SetupUI run once per fragment instance.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (rootView == null)
            {
                rootView = base.OnCreateView(inflater, container, savedInstanceState);
                FindViewsById(rootView);
                SetupUI(rootView);
            }

            return rootView;
        }

        /// <summary>
        /// Tracks the screen and clears the toolbar title, then starts the async resume work
        /// without awaiting it, so OnResume returns before the view model finishes. The cookie
        /// notice check runs alongside that work.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _analyticsService.TrackScreenName("Home", "Home", null);
            ToolbarController.RemoveToolbarTitleText();
            OnResumeAsync().FireAndForget(null, "OnResume");
            ShowCookieMessageScreen();
        }

        private async Task OnResumeAsync()
        {
            // Watchers are added on every resume and removed in OnPause. This pairing keeps each
            // handler attached once while the fragment is in front; an extra add would run
            // UpdateUI twice per change.
            AddPropertyWatchers();

            if (ViewModel.IsNativeHomepage)
            {
                _nativeHomepageController?.SubscribeToMessages();
            }

            // Re-initialises only when the view model reports that an earlier init completed, so a
            // resume refreshes content that was already loaded.
            if (ViewModel.InitComplete)
            {
                await ViewModel.InitAsync();
            }

            // During the await the fragment may have been detached or its child manager destroyed.
            // A null manager counts as destroyed, and the method stops before it touches any views
            // or fragment transactions.
            if (!IsAdded || (ChildFragmentManager?.IsDestroyed ?? true))
            {
                return;
            }

            if (!ViewModel.IsNativeHomepage)
            {
                // Puts back the category bar and footer fragments when their containers hold none
                // and SetupUI managed to create them. CommitAllowingStateLoss lets the commit go
                // through even after the fragment manager has saved its state.
                var transaction = ChildFragmentManager.BeginTransaction();

                if (ChildFragmentManager.FindFragmentById(Resource.Id.home_fragment_category_container) == null
                    && categoryFragment != null)
                {
                    transaction.Add(Resource.Id.home_fragment_category_container, categoryFragment);
                }

                if (ChildFragmentManager.FindFragmentById(Resource.Id.home_fragment_footer_container) == null
                    && footerFragment != null)
                {
                    transaction.Add(Resource.Id.home_fragment_footer_container, footerFragment);
                }
                transaction.CommitAllowingStateLoss();
            }

            // Records a homepage landing pixel event on each resume that gets this far.
            var pixelData_HomepageLanding = new PixelTrackData(
                PixelTrackType.HomepageLanding, true, string.Empty, string.Empty);

            _analyticsService.PixelSearchTrack(pixelData_HomepageLanding);


            // using fire and forget since this call is making too long
            _realtimePersonalisationService.RetrieveMasIdAsync().FireAndForget(null, nameof(OnResumeAsync));

            // The top banner is collapsed when the view model has no banner URI, and an
            // all-whitespace URI counts as none.
            _bannerView.Visibility = string.IsNullOrWhiteSpace(ViewModel.BannerUri) ? ViewStates.Gone : ViewStates.Visible;

            SetUpSaleEventBanner();

            if (!ViewModel.IsNativeHomepage)
            {
                // The controller is built once, from the container views, child fragment manager
                // and activity, and kept until OnDestroy. Its setup runs again on each resume
                // without being awaited. In native mode no controller is built.
                if (_keepMeInTheLoopController == null)
                {
                    _keepMeInTheLoopController = _serviceProvider.Construct<KeepMeInTheLoopController>(_keepMeInTheLoopBannerContainer, _keepMeInTheLoopBanner, ChildFragmentManager, Activity);
                }
                _keepMeInTheLoopController.SetUpKeepMeInTheLoopAsync().FireAndForget(null, nameof(OnResumeAsync));
            }

            // Init is called only when the registered manager is the concrete
            // KeepMeInTheLoopViewManager; any other implementation is skipped.
            var keepMeInTheLoopViewManager = _keepMeInTheLoopViewManager as KeepMeInTheLoopViewManager;
            keepMeInTheLoopViewManager?.Init(Activity);

            if (!ViewModel.IsNativeHomepage)
            {
                // The catch covers construction and the synchronous start of setup. Errors raised
                // inside the async setup end up in the returned task, which is handed to
                // FireAndForget.
                try
                {
                    if (_subscribeController == null)
                    {
                        _subscribeController = _serviceProvider.Construct<SubscribeController>(_subscribeContainer, ChildFragmentManager, Activity);
                    }
                    _subscribeController.SetUpAsync().FireAndForget(null, nameof(OnResumeAsync));
                }
                catch (Exception ex)
                {
                    _loggingProvider.TrackError(ex, new Dictionary<string, string>
                    {
                        {nameof(HomeFragment), nameof(OnResumeAsync)}
                    });
                }
            }
        }

        /// <summary>
        /// Posts its work to the main thread, so it may be called from any thread. The sale banner
        /// is shown and loaded only while a sale event is active and the banner service returns a
        /// non-empty home image path; otherwise it is collapsed.
        /// </summary>
        public void SetUpSaleEventBanner()
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                if (_saleEventBannerView == null)
                    return;

                if (_adminService.IsSaleEventActive && !string.IsNullOrEmpty(_bannerService.GetCurrentEventHomeImagePath()))
                {
                    _saleEventBannerView.Visibility = ViewStates.Visible;
                    _saleEventBannerView.LoadBanner(_bannerService.GetCurrentEventHomeImagePath());
                }
                else
                {
                    _saleEventBannerView.Visibility = ViewStates.Gone;
                }
            });
        }

        /// <summary>
        /// Attached in FindViewsById. The banner service decides what a tap does.
        /// </summary>
        private void SaleEventBanner_Click(object sender, EventArgs e)
        {
            _bannerService.ExecuteBannerAction();
        }

        /// <summary>
        /// Undoes AddPropertyWatchers, stops the homepage load timer and unsubscribes the native
        /// controller. The scroll offset is saved so FinishedLoadingCMS can restore it. Outside
        /// native mode the subscribe fragment is detached, and the catch only logs; the transaction
        /// is committed even if the detach failed or state was already saved.
        /// </summary>
        public override void OnPause()
        {
            RemovePropertyWatchers();
            _loggingProvider.StopTimerAction("Timer.Homepage.HomepageLoad.FullyLoaded");
            if (ViewModel.IsNativeHomepage)
            {
                _nativeHomepageController?.UnSubscribeToMessages();
            }
            base.OnPause();
            cmsWebViewScrollPosition = homeFragmentScrollView.ScrollY;

            if (!ViewModel.IsNativeHomepage)
            {
                var transaction = ChildFragmentManager.BeginTransaction();
                try
                {
                    _subscribeController?.DetachSubscribeFragment(transaction);
                }
                catch (Exception ex)
                {
                    _loggingProvider.TrackError(ex, new Dictionary<string, string>
                    {
                        {nameof(HomeFragment), nameof(OnPause)}
                    });
                }

                transaction.CommitAllowingStateLoss();
            }
        }

        /// <summary>
        /// Reloads the banner and the storefront content so the image for the new orientation is
        /// used. It also resizes the banner fragment when there is banner content.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            UpdateUI();

            if (ViewModel?.BannerContent != null)
            {
                SetMonetateBannerHeight();
            }
        }

        /// <summary>
        /// Disposes the accessibility delegate attached to the storefront image. A new one is
        /// attached only when the image loads successfully again.
        /// </summary>
        public override void OnStop()
        {
            _accessibilityDelegateToken?.Dispose();
            base.OnStop();
        }

        /// <summary>
        /// Disposes the controllers built in OnResumeAsync and InitialiseNativeHomepage, logging
        /// any failure from the subscribe controller. The native controller is also set to null, so
        /// a later InitialiseNativeHomepage would build a fresh one.
        /// </summary>
        public override void OnDestroy()
        {
            _keepMeInTheLoopController?.Dispose();
            if (!ViewModel.IsNativeHomepage)
            {
                try
                {
                    _subscribeController?.Dispose();
                }
                catch (Exception ex)
                {
                    _loggingProvider.TrackError(ex, new Dictionary<string, string>
                    {
                        {nameof(HomeFragment), nameof(OnDestroy)}
                    });
                }
            }

            _nativeHomepageController?.Dispose();
            _nativeHomepageController = null;

            base.OnDestroy();
        }

        /// <summary>
        /// Subscribes to session changes and to two view model properties. A storefront content
        /// change redraws the main content through UpdateUI, and a banner content change rebuilds
        /// the promotional banner.
        /// </summary>
        void AddPropertyWatchers()
        {
            ClientSession.Current.PropertyChanged += AppCookies_PropertyChangedAsync;
            ViewModel.WatchProperty(nameof(ViewModel.HomepageStorefrontContent), UpdateUI);
            ViewModel.WatchProperty(nameof(ViewModel.BannerContent), SetupMonetateBanner);
        }

        void RemovePropertyWatchers()
        {
            ClientSession.Current.PropertyChanged -= AppCookies_PropertyChangedAsync;
            ViewModel.UnwatchProperty(nameof(ViewModel.HomepageStorefrontContent), UpdateUI);
            ViewModel.UnwatchProperty(nameof(ViewModel.BannerContent), SetupMonetateBanner);
        }

        /// <summary>
        /// A change to the app cookies or the login state reloads the view model. Its resulting
        /// property changes reach UpdateUI through the watchers added on resume.
        /// </summary>
        async void AppCookies_PropertyChangedAsync(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ClientSession.Current.AppCookies) || e.PropertyName == nameof(ClientSession.Current.IsLoggedIn))
            {
                await ViewModel.InitAsync();
            }
        }

        /// <summary>
        /// Shared by the storefront-content watcher and OnConfigurationChanged.
        /// </summary>
        void UpdateUI()
        {
            _bannerView.LoadBanner(ViewModel.BannerUri);
            UpdateFrontScreenContent();
        }

        /// <summary>
        /// Does nothing unless the session includes the banners feature. The first call creates the
        /// banner fragment with the current content and shows its container. Later calls either
        /// remove the fragment and collapse the container when the content has no image URL, or
        /// push the new content and reload it. After a removal, the next change creates a new
        /// fragment.
        /// </summary>
        void SetupMonetateBanner()
        {
            if (!ClientSession.Current.FeatureIncluded("MonetateBanners"))
            {
                return;
            }

            if (BannerView == null)
            {
                BannerView = new MonetateBannerFragment(true)
                {
                    BannerContent = ViewModel.BannerContent
                };

                var transaction = ChildFragmentManager.BeginTransaction();
                transaction.Add(Resource.Id.home_fragment_banner, BannerView);
                ChildFragmentManager.CommitTransactionSafely(transaction);
                monetateBannerContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                if (string.IsNullOrEmpty(ViewModel.BannerContent?.ImageURL))
                {
                    var transaction = ChildFragmentManager.BeginTransaction();
                    transaction.Remove(BannerView);
                    ChildFragmentManager.CommitTransactionSafely(transaction);
                    BannerView = null;
                    monetateBannerContainer.Visibility = ViewStates.Gone;
                }
                else
                {
                    BannerView.BannerContent = ViewModel.BannerContent;
                    BannerView.LoadData();

                    monetateBannerContainer.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// No-op while the banner fragment has not been created.
        /// </summary>
        void SetMonetateBannerHeight()
        {
            BannerView?.AdjustBannerHeight();
        }

        /// <summary>
        /// Chooses which body to show. In native mode it publishes the new modules for the native
        /// controller to redraw and stops there if the native request succeeded; if not, it falls
        /// through to the CMS or storefront path as a fallback. In CMS mode the WebView reloads
        /// only when the content is initialised and marked updated. Existing but unchanged content
        /// is only revealed, and no CMS content at all leads to the storefront image, which is also
        /// the path for every other mode.
        /// </summary>
        void UpdateFrontScreenContent()
        {
            if (ViewModel.IsNativeHomepage)
            {
                if (ViewModel?.NativeHomepageUpdated ?? false)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        // Re-checked on the UI thread, so if several posts are queued only the
                        // first one publishes. The flag is cleared right after publishing.
                        if (ViewModel?.NativeHomepageUpdated ?? false)
                        {
                            _messageHub.PublishMessage(new RefreshHomepageMessage(ViewModel.NativeHomepageModules));
                            ViewModel.NativeHomepageUpdated = false;
                        }
                        homePageImageView.Visibility = ViewStates.Gone;
                        rootRelativeLayout.RemoveNextLoadingSpinner();
                    });
                }
                // When the native request failed, control continues to the web or image content
                // below.
                if (ViewModel.NativeHomepageRequestSucceed)
                {
                    return;
                }
            }

            if (ViewModel.IsCmsWebView)
            {
                if ((ViewModel.cmsHomepage?.Initialised ?? false)
                    && ViewModel.cmsHomepage?.ContentUpdated == true)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        homePageImageView.Visibility = ViewStates.Gone;
                        cmsWebView.Visibility = ViewStates.Visible;
                        rootRelativeLayout.RemoveNextLoadingSpinner();

                        // Appends a script before the closing body tag that watches only the last
                        // img element: if it is already complete it raises a JS alert
                        // 'cmsComplete' at once, otherwise it waits for its load or error event
                        // ('cmsComplete' or 'cmsError'). The chrome client set on this WebView
                        // receives these alerts, so the page is reported loaded when its last
                        // image arrives. A page with no img elements raises 'cmsComplete' at once.
                        ViewModel.cmsHomepage.HomePageHtml = ViewModel.cmsHomepage.HomePageHtml.Replace("</body>", "<script>(function(){ let allImages = document.getElementsByTagName('img'); let lastImg = allImages[allImages.length - 1]; function imageLoaded(){ alert('cmsComplete'); }function imageFailed(){ alert('cmsError'); }if (!lastImg || lastImg.complete){alert('cmsComplete');}else{lastImg.addEventListener('load', imageLoaded);lastImg.addEventListener('error', imageFailed);}})();</script></body>");
                        // The base URL lets relative links in the CMS HTML resolve against the
                        // session's CMS resource address.
                        cmsWebView.LoadDataWithBaseURL(clientSession.CMSWebViewBaseResourceURL, ViewModel.cmsHomepage.HomePageHtml, "text/html", "UTF-8", null);
                        cmsWebView.Settings.JavaScriptEnabled = false;
                        cmsWebView.Settings.JavaScriptEnabled = true;
                    });
                }
                else
                {
                    // The content exists but is unchanged, so the WebView keeps what it loaded
                    // before and is only made visible.
                    if (ViewModel?.cmsHomepage != null)
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            homePageImageView.Visibility = ViewStates.Gone;
                            cmsWebView.Visibility = ViewStates.Visible;
                            rootRelativeLayout.RemoveNextLoadingSpinner();
                        });
                    }
                    else
                    {
                        Activity.RunOnUiThread(UpdateStorefrontImage);
                    }
                }
            }
            else
            {
                Activity.RunOnUiThread(UpdateStorefrontImage);
            }
        }


        /// <summary>
        /// Runs on the UI thread and is also the fallback when the CMS WebView reports an error. It
        /// hides the WebView, picks the landscape or portrait storefront image for the current
        /// orientation and loads it with Glide. With no URL it shows the bundled portrait drawable,
        /// removes the spinner and signals load complete, leaving imageMap as it was.
        /// </summary>
        void UpdateStorefrontImage()
        {
            cmsWebView.Visibility = ViewStates.Gone;
            homePageImageView.Visibility = ViewStates.Visible;
            bool isLandscape = Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape;
            var imageUrl = isLandscape ? ViewModel?.LandscapeStorefrontContent?.Img : ViewModel?.PortraitStorefrontContent?.Img;

            if (string.IsNullOrEmpty(imageUrl))
            {
                rootRelativeLayout.RemoveNextLoadingSpinner();
                homePageImageView.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.home_screen_portrait));
                FallbackHomepageLoadComplete();
                return;
            }

            var glideListener = new GenericGlideRequestListener();

            // On a successful load, the hotspots for the same orientation are stored for the touch
            // handler. The previous accessibility delegate is disposed before a new one is
            // attached, so only one stays live. The spinner is then removed and load completion
            // signalled.
            glideListener.SuccesAction = new Action(() =>
            {
                imageMap = isLandscape
                     ? ViewModel?.LandscapeStorefrontContent?.Map
                     : ViewModel?.PortraitStorefrontContent?.Map;

                imageMapCoordsRelativeTo = isLandscape
                    ? 1136
                    : 640;


                _accessibilityDelegateToken?.Dispose();

                _accessibilityDelegateToken = homePageImageView?.SetMappedAccessibilityDelegate(imageMap, imageMapCoordsRelativeTo, HomeImageMapClicked);
                rootRelativeLayout.RemoveNextLoadingSpinner();
                FallbackHomepageLoadComplete();
            });

            // Despite its name, density holds the main display width in pixels. It is passed with
            // 8192 as the override size for this Glide request.
            var density = (int)Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width;
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                .Load(imageUrl)
                .Apply(new RequestOptions().Override(density, 8192))
                .Listener(glideListener)
                .Into(homePageImageView);
        }

        /// <summary>
        /// Tells the tabbed start activity that the homepage is done, but only while its tab bar is
        /// not yet marked complete. Any other activity is left alone on this path.
        /// </summary>
        void FallbackHomepageLoadComplete()
        {
            if (Activity is StartTabbedActivity activity && !activity.TabBarInitComplete)
            {
                activity.HomepageLoadCompleteAsync().FireAndForget(null, nameof(FallbackHomepageLoadComplete));
            }
        }

        /// <summary>
        /// Runs once per cached root view. It looks up every view the fragment uses, styles the
        /// social header, and attaches the image touch and sale banner click handlers exactly once.
        /// An existing WebView reference is kept.
        /// </summary>
        void FindViewsById(View view)
        {
            rootRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.home_fragment_root_layout);
            homeFragmentScrollView = view.FindViewById<LockableNestedScrollView>(Resource.Id.home_fragment_scroll_view);
            parentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.home_fragment_parent_layout);
            homeSocialButtonsContainer = view.FindViewById<LinearLayout>(Resource.Id.home_social_buttons_container);
            homePageImageView = view.FindViewById<ImageView>(Resource.Id.home_screen_main_image_view);
            headerBannerContainer = view.FindViewById<LinearLayout>(Resource.Id.home_fragment_header_ad_container);
            footerBannerContainer = view.FindViewById<LinearLayout>(Resource.Id.home_fragment_footer_ad_container);
            monetateBannerContainer = view.FindViewById<FrameLayout>(Resource.Id.home_fragment_banner);
            _nativeHomepageContainer = view.FindViewById<MeasuredFormsContentViewGroup>(Resource.Id.home_fragment_native_homepage_container);
            _nativeHomepageView = view.FindViewById<FrameLayout>(Resource.Id.home_fragment_native_homepage_view);
            _keepMeInTheLoopBannerContainer = view.FindViewById<MeasuredFormsContentViewGroup>(Resource.Id.home_fragment_keep_in_the_loop_container);
            _keepMeInTheLoopBanner = view.FindViewById<FrameLayout>(Resource.Id.home_fragment_keep_me_in_the_loop);
            _subscribeContainer = view.FindViewById<MeasuredFormsContentViewGroup>(Resource.Id.home_fragment_subscribe_container);
            cmsWebViewPlaceHolderImageView = view.FindViewById<ImageView>(Resource.Id.fragment_home_cms_webview_placeholder);
            if (cmsWebView == null)
            {
                cmsWebView = view.FindViewById<Android.Webkit.WebView>(Resource.Id.webViewer);
            }
            LoadingSpinner = view.FindViewById<NextLoadingSpinnerView>(Resource.Id.home_fragment_loading_spinner);
            _ourSocialNetworksLayout = view.FindViewById<LinearLayout>(Resource.Id.home_fragment_linear_layout_our_social_network);
            _ourSocialNetworksTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.our_social_network_text_view);
            _callChargesTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.charges_text_view);
            _labelStyleApplicator.ApplyStyle(_ourSocialNetworksTextView, "SocialHeader");

            homePageImageView.Touch += HomePageImageView_Touch;
            _bannerView = view.FindViewById<BannerView>(Resource.Id.banner);

            _saleEventBannerView = view.FindViewById<BannerView>(Resource.Id.home_fragment_sale_event_banner);
            _saleEventBannerView.Click += SaleEventBanner_Click;
        }

        /// <summary>
        /// Called from every OnResume. The overlay is built only when the service says to show it
        /// and no view with the overlay Id is already in the fragment container, so repeated
        /// resumes do not stack overlays. A full-screen transparent TouchView hosts a card aligned
        /// to the bottom, and the action given to TouchView dismisses the notice.
        /// </summary>
        async void ShowCookieMessageScreen()
        {
            var shouldDisplay = await _cookieMessageService.ShouldDisplayCookieMessageAsync();
            var existingOverlay = (Activity?.FindViewById(Resource.Id.fragment_container) as FrameLayout)?.FindViewById(this._cookieMessageViewTag);
            if (shouldDisplay && existingOverlay == null)
            {
                var touchView = new TouchView((System.Action)(() =>
                                                               {
                                                                   HideCookieMessageScreen();
                                                               }), Activity)
                { LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) };

                touchView.Id = this._cookieMessageViewTag;
                touchView.SetBackgroundColor(Android.Graphics.Color.Transparent);

                // Sizes are dp multiplied by screen density. At density 2.0 the padding is 32 px
                // and the close icon 24 px, and on a 1080 px wide screen the card is 1080 - 64 =
                // 1016 px wide.
                var paddingBetweenControlsAndWindowEdge = (int)(16 * Resources.DisplayMetrics.Density);
                var buttonSize = (int)(12 * Resources.DisplayMetrics.Density);

                var contentView = new ConstraintLayout(Activity);
                contentView.Id = View.GenerateViewId();
                contentView.SetBackgroundResource(Resource.Drawable.cookie_message_background);

                RelativeLayout.LayoutParams contentViewParams =
                new RelativeLayout.LayoutParams(this.Resources.DisplayMetrics.WidthPixels - (paddingBetweenControlsAndWindowEdge * 2), ViewGroup.LayoutParams.WrapContent);

                // Under the tabbed activity the card sits above the bottom navigation bar: its
                // bottom margin is the bar height plus half the padding, for example 112 + 16 =
                // 128 px. Elsewhere the bottom margin equals the side padding.
                if (this.Activity is StartTabbedActivity tabbedAct)
                {
                    var tabbedActApp = tabbedAct.Application;
                    var bottomNavHeight = this.Resources.GetDimensionPixelSize(
                                                this.Resources.GetIdentifier("design_bottom_navigation_height",
                                                        "dimen", tabbedActApp.PackageName)
                                            );
                    contentViewParams.SetMargins(paddingBetweenControlsAndWindowEdge, 0, paddingBetweenControlsAndWindowEdge,
                                                 bottomNavHeight + (paddingBetweenControlsAndWindowEdge / 2));
                }
                else
                {
                    contentViewParams.SetMargins(paddingBetweenControlsAndWindowEdge, 0, paddingBetweenControlsAndWindowEdge, paddingBetweenControlsAndWindowEdge);
                }

                contentViewParams.AddRule(LayoutRules.AlignParentBottom);

                contentView.SetPadding(paddingBetweenControlsAndWindowEdge,
                                       paddingBetweenControlsAndWindowEdge / 2,
                                       paddingBetweenControlsAndWindowEdge,
                                       paddingBetweenControlsAndWindowEdge / 2);
                contentView.LayoutParameters = contentViewParams;

                var imageButton = new ImageView(Activity);
                imageButton.Id = View.GenerateViewId();
                imageButton.SetImageResource(Resource.Drawable.svg_cross_cookie_message);

                var label = new TextView(Activity);
                label.Id = View.GenerateViewId();
                label.Text = _stringProvider.CookieMessage;
                label.SetViewIdResourceName("CookieMessageLabel");
                _labelStyleApplicator.ApplyStyle(label, "CookieMessageLabel");

                contentView.AddView(imageButton);
                contentView.AddView(label);

                touchView.AddView(contentView);

                // Constraints are cloned from the card after both children are added. The close
                // icon is centred vertically at the left, and the label sits to its right with a
                // gap of one padding. The label width is the screen width minus five paddings
                // minus the icon, for example 1080 - 160 - 24 = 896 px.
                var constraints = new ConstraintSet();
                constraints.Clone(contentView);
                constraints.ConstrainHeight(imageButton.Id, buttonSize);
                constraints.ConstrainWidth(imageButton.Id, buttonSize);
                constraints.Connect(imageButton.Id, ConstraintSet.Top, contentView.Id, ConstraintSet.Top);
                constraints.Connect(imageButton.Id, ConstraintSet.Bottom, contentView.Id, ConstraintSet.Bottom);
                constraints.Connect(imageButton.Id, ConstraintSet.Left, contentView.Id, ConstraintSet.Left);
                constraints.ConstrainWidth(label.Id, this.Resources.DisplayMetrics.WidthPixels - (paddingBetweenControlsAndWindowEdge * 5) - buttonSize);
                constraints.Connect(label.Id, ConstraintSet.Top, contentView.Id, ConstraintSet.Top);
                constraints.Connect(label.Id, ConstraintSet.Bottom, contentView.Id, ConstraintSet.Bottom);
                constraints.Connect(label.Id, ConstraintSet.Left, imageButton.Id, ConstraintSet.Right, paddingBetweenControlsAndWindowEdge);
                constraints.ApplyTo(contentView);

                (Activity.FindViewById(Resource.Id.fragment_container) as FrameLayout)?.AddView(touchView);
            }
        }

        /// <summary>
        /// Records the dismissal first, then removes the overlay found by its Id in the activity's
        /// fragment container.
        /// </summary>
        async void HideCookieMessageScreen()
        {
            await _cookieMessageService.DidDismissCookieMessageAsync();
            FrameLayout mainLayout = Activity.FindViewById(Resource.Id.fragment_container) as FrameLayout;
            TouchView touchView = mainLayout.FindViewById(this._cookieMessageViewTag) as TouchView;
            mainLayout.RemoveView(touchView);
        }

        WebViewClients.CMSWebViewClient _customWebViewClient;
        CMSWebChromeClient customChromeClient;
        Android.Webkit.WebView cmsWebView;
        Android.Graphics.Bitmap cmsWebViewBitmap;
        ImageView cmsWebViewPlaceHolderImageView;
        int cmsWebViewScrollPosition;
        bool cmsIsLoaded;
        LockableNestedScrollView homeFragmentScrollView;
        INavigationUrlParserService _navigationUrlParserService;
        MappedAccessibilityDelegateExtensions.MappedAccessibilityDelegateToken _accessibilityDelegateToken;

        /// <summary>
        /// Runs once with the cached root view. It picks the body: the native controller, the CMS
        /// WebView, or a visible spinner while the storefront image arrives through UpdateUI.
        /// Outside native mode it creates the category bar and footer fragments in one transaction,
        /// replacing a fragment already in a container and adding one otherwise. The social row and
        /// the two labels are set up in every mode.
        /// </summary>
        void SetupUI(View view)
        {
            if (ViewModel.IsNativeHomepage)
            {
                InitialiseNativeHomepage();
            }
            else if (ViewModel.IsCmsWebView)
            {
                InitialiseCMSWebView();
            }
            else
            {
                LoadingSpinner.Visibility = ViewStates.Visible;
            }

            if (!ViewModel.IsNativeHomepage)
            {
                //Categories
                var categoryTransaction = ChildFragmentManager.BeginTransaction();
                if (ChildFragmentManager.FindFragmentById(Resource.Id.home_fragment_category_container) == null)
                {
                    // The out parameter overwrites the field on each attempt, and OnResumeAsync
                    // later skips a fragment that is null.
                    if (_fragmentProvider.TryCreateFragment<HomeCategoryBarViewModel>(Activity, out categoryFragment))
                        categoryTransaction.Add(Resource.Id.home_fragment_category_container, categoryFragment);
                }
                else
                {
                    if (_fragmentProvider.TryCreateFragment<HomeCategoryBarViewModel>(Activity, out categoryFragment))
                        categoryTransaction.Replace(Resource.Id.home_fragment_category_container, categoryFragment);
                }
                if (ChildFragmentManager.FindFragmentById(Resource.Id.home_fragment_footer_container) == null)
                {
                    if (_fragmentProvider.TryCreateFragment<IHomeFooterViewModel>(Context, out footerFragment))
                        categoryTransaction.Add(Resource.Id.home_fragment_footer_container, footerFragment);
                }
                else
                {
                    if (_fragmentProvider.TryCreateFragment<IHomeFooterViewModel>(Context, out footerFragment))
                        categoryTransaction.Replace(Resource.Id.home_fragment_footer_container, footerFragment);
                }
                // Unlike the CommitAllowingStateLoss used on resume, Commit throws if the fragment
                // manager has already saved its state.
                categoryTransaction.Commit();
            }

            // SOCIAL
            InitialiseSocialSection();
            _ourSocialNetworksTextView?.Translate();
            _callChargesTextView?.Translate();
        }

        /// <summary>
        /// Shows the spinner and, on first use only, builds the native controller from its
        /// container, view, child manager and activity, then sets it up. Load completion is
        /// signalled right after setup, not after content arrives.
        /// </summary>
        void InitialiseNativeHomepage()
        {
            LoadingSpinner.Visibility = ViewStates.Visible;

            if (_nativeHomepageController == null)
            {
                _nativeHomepageController = _serviceProvider.Construct<NativeHomepageController>(_nativeHomepageContainer, _nativeHomepageView, ChildFragmentManager, Activity);
                _nativeHomepageController.SetUpNativeHomepage();
                FallbackHomepageLoadComplete();
            }
        }

        /// <summary>
        /// Creates the WebView client and chrome client once. The WebView settings are applied on
        /// every call, and cmsIsLoaded is reset. JavaScript has to be on for the script added in
        /// UpdateFrontScreenContent to raise its alerts to the chrome client.
        /// </summary>
        void InitialiseCMSWebView()
        {
            LoadingSpinner.Visibility = ViewStates.Visible;

            if (_customWebViewClient == null)
            {
                _customWebViewClient = new WebViewClients.CMSWebViewClient();

                // Handles a link tapped in the CMS page. The scroll offset is saved first so the
                // page returns to it after a reload; then the link is decoded and classified. Each
                // case publishes a navigation message on the hub, opens an intent, or does
                // nothing. The Firebase parameters carry the destination URL, plus a contentType
                // for category and storefront links.
                _customWebViewClient.CMSLinkSelected = (url) =>
                {
                    cmsWebViewScrollPosition = this.homeFragmentScrollView.ScrollY;
                    url = _cmsUrlProvider.DecodeDragAndDropLink(url);
                    var parameter = new Dictionary<object, object> { { "destination_url", url } };

                    var urlTypeFromTappedUrl = _navigationUrlParserService.GetNavigationUrlType(url, true);

                    switch (urlTypeFromTappedUrl)
                    {
                        case NavigationUrlType.ProductListPageCategory:
                            {
                                var newUrl = _cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.Category);
                                parameter.Add("contentType", "category_search");
                                _analyticsService.SendEventToFirebase("homepage", parameter);
                                MessageHub.Current.PublishAsync(new CategorySelectedMessage(newUrl, SearchType.Category));
                            }
                            break;
                        case NavigationUrlType.CMSStorefront:
                            {
                                // Storefront links do nothing unless the CMS storefronts feature
                                // is on. When it is on, a second Firebase event carrying the
                                // storefront id follows the first.
                                if (ClientSession.Current.FeatureIncluded("CMSStorefronts"))
                                {
                                    var newUrl = _cmsUrlProvider.GetCMSStorefront(url);
                                    parameter.Add("contentType", "store_front");
                                    _analyticsService.SendEventToFirebase("homepage", parameter);
                                    MessageHub.Current.PublishAsync(new CMSStorefrontSelectedMessage
                                    {
                                        PageId = newUrl
                                    });

                                    _analyticsService.SendEventToFirebase("homepage", "storefront", newUrl);
                                }
                            }
                            break;
                        case NavigationUrlType.Email:
                            {
                                HandleEmail(url);
                            }
                            break;
                        case NavigationUrlType.ExternalWeb:
                            {
                                HandleExternalWeb(url);
                            }
                            break;
                        case NavigationUrlType.MyAccount:
                            {
                                MessageHub.Current.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Open));
                            }
                            break;
                        // Keyword listing links go to the external URL handler, the same as web
                        // links.
                        case NavigationUrlType.ProductListPageKeyword:
                            {
                                HandleExternalWeb(url);
                            }
                            break;
                        case NavigationUrlType.ProductDetailsPage:
                            // The style code is taken as the last six characters of the URL, so
                            // this assumes the parser only classifies a URL as a product page when it
                            // is at least six characters long. A shorter URL makes Substring
                            // throw.
                            var styleCode = url.Substring(url.Length - 6);
                            MessageHub.Current.PublishAsync(new ProductSelectedMessage(styleCode, source: SourceContextType.CMS, searchType: SearchType.PDP));
                            break;
                        case NavigationUrlType.Telephone:
                            HandleTelephone(url);
                            break;
                        case NavigationUrlType.Help:
                            ViewModel.NavigateToFaq();
                            break;
                        default:
                            break;
                    }
                };

                // On a WebView error the page is hidden and the storefront image is shown instead.
                _customWebViewClient.HasErrored = () =>
                {
                    cmsWebView.Visibility = ViewStates.Gone;
                    UpdateStorefrontImage();
                };

                // Once the page reports it has finished, this waits 100 ms, removes the spinner,
                // marks the CMS as loaded, restores the saved scroll offset, and fades the
                // placeholder out over 300 ms before hiding it. The hosting start activity is then
                // told the homepage is complete, with the call awaited for the tabbed activity,
                // and the homepage load timer stops.
                _customWebViewClient.FinishedLoadingCMS = async () =>
                {
                    await Task.Delay(100);
                    rootRelativeLayout.RemoveNextLoadingSpinner();
                    cmsIsLoaded = true;
                    this.homeFragmentScrollView.ScrollY = this.cmsWebViewScrollPosition;
                    cmsWebViewPlaceHolderImageView
                        .Animate()
                        .SetDuration(300)
                        .Alpha(0)
                        .WithEndAction(new RunnableAction(() =>
                            cmsWebViewPlaceHolderImageView.Visibility = ViewStates.Gone));

                    if (Activity is StartTabbedActivity activity)
                    {
                        await activity.HomepageLoadCompleteAsync();
                    }
                    else if (Activity is StartPhoneActivity startPhoneActivity)
                    {
                        startPhoneActivity.HomepageLoadComplete();
                    }

                    _loggingProvider.StopTimerAction("Timer.Homepage.HomepageLoad.FullyLoaded");
                };
            }

            if (customChromeClient == null)
            {
                customChromeClient = new WebViewClients.CMSWebChromeClient();
            }

            cmsIsLoaded = false;
            cmsWebView.Settings.JavaScriptEnabled = true;
            cmsWebView.SetInitialScale(100);
            cmsWebView.Settings.TextZoom = 100;
            cmsWebView.Settings.UseWideViewPort = true;
            cmsWebView.Settings.LoadWithOverviewMode = true;
            cmsWebView.Settings.SetSupportZoom(false);
            cmsWebView.Settings.BuiltInZoomControls = true;
            cmsWebView.Settings.DisplayZoomControls = false;
            // CacheElseNetwork serves cached resources when they exist, even stale ones, and uses
            // the network only for missing ones.
            cmsWebView.Settings.CacheMode = CacheModes.CacheElseNetwork;
            cmsWebView.Settings.SetAppCacheEnabled(true);
            cmsWebView.Settings.LoadsImagesAutomatically = true;
            cmsWebView.Settings.AllowContentAccess = true;
            // Compatibility mode lets the platform decide which insecure subresources a secure
            // page may load.
            cmsWebView.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
            cmsWebView.SaveEnabled = true;
            cmsWebView.SetWebViewClient(_customWebViewClient);
            cmsWebView.SetWebChromeClient(customChromeClient);
        }

        /// <summary>
        /// Builds one 22 dp icon button for each social link of the session's country, treating a
        /// null list as empty. In native mode, or when there are no links, the social header, its
        /// label and the button row are hidden instead.
        /// </summary>
        void InitialiseSocialSection()
        {
            socialMediaLinks = clientSession?.Country?.SocialMediaLinks ?? new List<SocialMediaLink>();

            if (!ViewModel.IsNativeHomepage && socialMediaLinks != null && socialMediaLinks?.Count != 0)
            {
                this.homeSocialButtonsContainer = this.parentLinearLayout.FindViewById<LinearLayout>(Resource.Id.home_social_buttons_container);

                foreach (var item in socialMediaLinks)
                {
                    var socialMediaImageView = new ImageView(Context);

                    var imageUri = item?.ImageUrl ?? string.Empty;

                    // Picks the asset for the screen. At density 3 it takes the triple-density URL
                    // if set, else the double-density URL if set, else the base URL; at density 2
                    // only the double-density URL can replace the base. For example, density 3
                    // with no triple URL but a double URL gives the double URL.
                    if (Resources.DisplayMetrics.Density >= 3f && !item.ImageUrlTripleDensity.IsNullOrEmpty())
                    {
                        imageUri = item.ImageUrlTripleDensity;
                    }
                    else if (Resources.DisplayMetrics.Density >= 2f && !item.ImageUrlDoubleDensity.IsNullOrEmpty())
                    {
                        imageUri = item.ImageUrlDoubleDensity;
                    }

                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                        .Load(imageUri)
                        .Into(socialMediaImageView);

                    viewApplicator.ApplyStyle(socialMediaImageView, "SocialImage");

                    var layoutParams = new LinearLayout.LayoutParams(
                                        pixelDipConverter.GetPixelFromDips(22f),
                                        pixelDipConverter.GetPixelFromDips(22f))
                    { Gravity = GravityFlags.Center }
                    ;

                    // The last icon has no end margin and the others have 20 dp, so the row ends
                    // without a trailing gap.
                    if (socialMediaLinks.IndexOf(item) == socialMediaLinks.Count - 1)
                    {
                        layoutParams.MarginEnd = pixelDipConverter.GetPixelFromDips(0f);
                    }
                    else
                    {
                        layoutParams.MarginEnd = pixelDipConverter.GetPixelFromDips(20f);
                    }

                    socialMediaImageView.LayoutParameters = layoutParams;

                    socialMediaImageView?.SetScaleType(ImageView.ScaleType.FitXy);

                    socialMediaImageView.ContentDescription = item.Platform.ToString();

                    homeSocialButtonsContainer?.AddView(socialMediaImageView);

                    // A tap opens the link's URL with a view intent and logs a Firebase social
                    // event that names the platform.
                    socialMediaImageView.Click += (sender, e) =>
                    {
                        StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(item.Url)));
                        Ioc.Default.GetRequiredService<IAnalyticsService>().SendEventToFirebase("social", "social_links", item.Platform.ToString());
                    };
                }
            }
            else
            {
                _ourSocialNetworksLayout.Visibility = ViewStates.Gone;
                _ourSocialNetworksTextView.Visibility = ViewStates.Gone;
                homeSocialButtonsContainer.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The whole mail link is lower-cased before it becomes the SENDTO intent data.
        /// </summary>
        void HandleEmail(string url)
        {
            var intent = new Intent(Intent.ActionSendto);
            intent?.SetData(Android.Net.Uri.Parse(url?.ToLower()));

            View?.Context?.StartActivity(intent);
        }

        /// <summary>
        /// Dials only when the activity is a StartBaseActivity that returns a telephony manager;
        /// otherwise the tap is ignored. The dial intent opens the dialer with the lower-cased
        /// number filled in and places no call.
        /// </summary>
        void HandleTelephone(string url)
        {
            var manager = (Activity as StartBaseActivity)?.GetSystemService(Context.TelephonyService) as TelephonyManager;

            if (manager != null)
            {
                var intent = new Intent(Intent.ActionDial);
                intent?.SetData(Android.Net.Uri.Parse(url?.ToLower()));
                View?.Context?.StartActivity(intent);
            }
        }

        /// <summary>
        /// A null URL is sent as an empty string, and the message hub's handler decides how the
        /// link opens.
        /// </summary>
        void HandleExternalWeb(string url)
        {
            MessageHub.Current.PublishAsync(new LaunchExternalUrlMessage(null, url ?? "", null, null));
        }

        void CallNumberTextView_Click(object sender, EventArgs e)
        {
            string phoneNumber;
            phoneNumber = clientSession?.AppConfig?.CustomerServiceTel;
            phoneNumber = (string.IsNullOrEmpty(phoneNumber) ? GetString(Resource.String.receipt_psg_info_1_body_0) : phoneNumber).Replace(" ", "");
            var thePhoneNumber = string.Format("tel:{0}", phoneNumber);
            Intent callIntent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse(thePhoneNumber));
            Activity.StartActivity(callIntent);
        }

        /// <summary>
        /// Only a finger lift counts, and only once the hotspots have loaded. Each hotspot's shape
        /// and coordinates are hit-tested against the touch point within a rectangle of the image's
        /// left edge, top 0, width and height, using imageMapCoordsRelativeTo as the base. The
        /// first hit that has an API URL publishes a category search and ends the loop.
        /// </summary>
        void HomePageImageView_Touch(object sender, View.TouchEventArgs e)
        {
            Debug.WriteLine("HomePageImageView_Touch");

            if (e.Event.Action == MotionEventActions.Up && imageMap is not null)
            {
                foreach (var mapItem in imageMap)
                {
                    if (imageMapProvider.WasAnyHotspotTapped(
                        new System.Drawing.Point((int)e.Event.GetX(), (int)e.Event.GetY()),
                        new System.Drawing.Rectangle(homePageImageView.Left, 0, homePageImageView.Width, homePageImageView.Height),
                        new Tuple<string, string>(mapItem.Shape, mapItem.Coords),
                        imageMapCoordsRelativeTo)
                        && mapItem.ApiUrl is not null
                        )
                    {
                        DispatchCategorySelectedMessage(mapItem.ApiUrl);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Publishes a category search for the given API URL. It serves both touch taps and the
        /// accessibility delegate callback.
        /// </summary>
        protected void DispatchCategorySelectedMessage(string searchCategoryApiUrl)
        {
            MessageHub.Current.PublishAsync(new CategorySelectedMessage(searchCategoryApiUrl, SearchType.Category));
        }

        /// <summary>
        /// Skips the base ad setup while the homepage ad banner feature is active and the ad tray
        /// has not been dismissed.
        /// </summary>
        public override void GoogleAdViewSetup()
        {
            if (!_featureService.IsFeatureActive("OsaBannerHomepage") || ViewModel.DidDismissAdTray)
            {
                base.GoogleAdViewSetup();
            }
        }

        /// <summary>
        /// Places the loaded custom ad in the header container for the top position and in the
        /// footer container for any other position.
        /// </summary>
        protected override void OnCustomTemplateAdLoaded(object source, EventArgs args)
        {
            base.OnCustomTemplateAdLoaded(source, args);
            (CustomNativeAdView.Position == GoogleAdPosition.Top ? headerBannerContainer : footerBannerContainer).AddView(CustomNativeAdView);
        }

        /// <summary>
        /// Callback given to the accessibility delegate for hotspots chosen through accessibility.
        /// Like the touch handler, it ignores hotspots without an API URL.
        /// </summary>
        void HomeImageMapClicked(MapArea mapItem)
        {
            if (mapItem.ApiUrl is not null)
            {
                DispatchCategorySelectedMessage(mapItem.ApiUrl);
            }
        }
    }
}
