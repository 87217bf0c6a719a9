/*
 * Shows the launch screen and decides where the app goes next. Android creates it for a normal
 * launch, for a push notification tap, or for a matching VIEW link. OnCreate records the launch
 * intent's extras and data, starts the Branch session and gives the view model the screen size.
 * While the activity is started it watches the view model's AppInitComplete and listens for two
 * hub messages. Once init is complete it picks onboarding or the tabbed start screen, passes on
 * push and link data and starts that screen. Branch's session callback stores and publishes a
 * canonical URL, but only when none is stored yet.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using Xamarin.Essentials;
using BranchXamarinSDK;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using Next.Droid.Activities.Start;
using Android.Views;
using Android.Graphics;
using Next.Droid.Platform.Services;
using TelmeZo.Messages.Braritra;
using TelmeZo.Services;
using TelmeZo.ViewModels;
using TinyMessenger;
using Xamarin.Forms;
using ExponeaSDK;
using NavigationUrlParser = AlmeTix.Shared.Services.NavigationUrlParser;

namespace Next.Droid.Activities
{
    // NoHistory drops this activity from the back stack once the next screen starts. SingleTop
    // stops a second copy being created while it is already on top. The three filters accept VIEW
    // links: http/https on the listed link hosts, one custom scheme, and http/https on the listed
    // store web hosts. AutoVerify asks Android to verify the http/https hosts as app links.
    [Activity(Theme = "@style/SplashTheme", NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }
      , Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }
      , DataSchemes = new[] { "http", "https" }
      , DataHosts = new[] { "fhwt.app.link", "fhwt-alternate.app.link", "fhwt.test-app.link", "fhwt-alternate.test-app.link" }
      , AutoVerify = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }
      , Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }
      , DataScheme = "fbYOUR_FACEBOOK_APP_ID"
      , AutoVerify = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }
    , Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }
    , DataSchemes = new[] { "http", "https" }
    , DataHosts = new[] { "www.store-uk.example", "www.storedirect.example", "www.store-au.example", "www.store-ie.example", "www.store-de.example", "www.store-ru.example", "www.store-il.example", "www.store-sa.example", "www.store-us.example", "www.store-mt.example", "www.store-kz.example", "www.store-pl.example", "www.store-qa.example", "www.store-om.example", "www.store-ro.example", "www.store-tw.example", "www.store-si.example", "www.store-se.example", "www.store-es.example", "www.store-ua.example" }
    , AutoVerify = true)]
    public class SplashActivity : BaseActivity<SplashViewModel>, IBranchBUOSessionInterface
    {
        // Kept so that a second back press within the window can cancel the toast still on screen.
        private Android.Widget.Toast _exitToast;
        // Milliseconds from DateTime ticks. It starts at 0, so the first back press always counts
        // as outside the window.
        private long _lastBackPressTime;
        private const int ExitTimeMs = 2000;
        // Extras of the launching intent, possibly null. They are read later when the next
        // activity is built.
        private Bundle _args;
        // Intent data URI of a link launch. The ?? in OnCreate makes it an empty string, never
        // null, when there is no data.
        private string _deepLinkUrl;

        protected override int LayoutResource => Resource.Layout.SplashActivity;

        private bool IsLinkedContentNotAvailableInApp(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            var unsupportedLinks = _valueProvider.BrowserModeLinksUnsupportedUrls;

            if (unsupportedLinks == null)
                return false;

            return unsupportedLinks.Any(a => url.Contains(a, StringComparison.OrdinalIgnoreCase));
        }

        readonly ITinyMessengerHub _messengerHub = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        readonly IAnalyticsService _analyticsService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAnalyticsService>();
        readonly ITranslationProvider _translationProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITranslationProvider>();
        // Lazy services are resolved only on the first .Value access. This happens in
        // GetAppActivityTypeAsync and when refreshCache is set.
        readonly Lazy<IKeepMeInTheLoopService> _keepMeInTheLoopService = AlmeTix.Shared.Ioc.Default.GetRequiredService<Lazy<IKeepMeInTheLoopService>>();
        readonly INotificationPermissionService _notificationPermissionService = AlmeTix.Shared.Ioc.Default.GetRequiredService<INotificationPermissionService>();
        readonly Lazy<IClientSession> _clientSession = AlmeTix.Shared.Ioc.Default.GetRequiredService<Lazy<IClientSession>>();
        readonly IAndroidSplashViewStyleApplicator _splashViewStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidSplashViewStyleApplicator>();
        readonly IAppValueProvider _valueProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAppValueProvider>();

        TinyMessageSubscriptionToken _selectedCountryInfoMessageToken;
        TinyMessageSubscriptionToken _signoutMessageToken;

        public SplashActivity()
        {
        }


        // Called from OnStart and paired with DisposeMessageSubscriptions in OnStop, so the
        // handlers receive messages only while the activity is started.
        public void DoMessageSubscriptions()
        {
            _signoutMessageToken = _messengerHub.Subscribe<SignoutMessage>(SignOutMessageReceived);
            _selectedCountryInfoMessageToken = _messengerHub.Subscribe<SelectedCountryInfoMessage>(SelectedCountryInfoMessageReceived);
        }

        public void DisposeMessageSubscriptions()
        {
            _signoutMessageToken?.Dispose();
            _signoutMessageToken = null;
            _selectedCountryInfoMessageToken.Dispose();
            _selectedCountryInfoMessageToken = null;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Records whether base.OnCreate ran. The catch rethrows only before that point; later
            // errors are logged and the activity carries on.
            var baseCreated = false;
            try
            {
                _args = this.Intent?.Extras;
                _deepLinkUrl = this.Intent?.DataString ?? string.Empty;

                // A launch that sets refreshCache asks the view model to clear its caches. The
                // same flag also starts the client-session init after layout.
                var refreshCache = _args?.GetBoolean("refreshCache") ?? false;

                ViewModel.ClearCacheRequired = refreshCache;

                // The view model decides when to run this. It clears Glide's on-disk image cache
                // for this context.
                ViewModel.ClearCache = () => { Bumptech.Glide.Glide.Get(this).ClearDiskCache(); };
                (AlmeTix.Shared.Ioc.Default.GetRequiredService<IKeychainService>() as KeychainService).Create(this);
                Branch.EnableLogging = false;

                // Branch must be initialised before the Firebase app instance id can be attached
                // as request metadata. This activity is passed as the session callback, so
                // InitSessionComplete or SessionRequestError will be called later.
                BranchAndroid.Init(this, Resources.GetString(Resource.String.branch_key_live), this);
                Branch.GetInstance().SetRequestMetadata("$firebase_app_instance_id", (string)Firebase.Analytics.FirebaseAnalytics.GetInstance(Xamarin.Essentials.Platform.AppContext).GetAppInstanceId());

                // Pixels divided by dots per inch give inches per axis. The diagonal is then
                // sqrt(x²+y²). For example, 1080/400 = 2.7 and 2340/400 = 5.85, giving about 6.44
                // inches.
                double x = Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Xdpi;
                double y = Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Ydpi;
                double screenSizeInches = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                ViewModel.ScreenSizeInInches = screenSizeInches;

                base.OnCreate(savedInstanceState);
                baseCreated = true;

                var relativeLayoutView = this.FindViewById<Android.Widget.RelativeLayout>(Resource.Id.splash_style);
                var coordinatorLayout = relativeLayoutView?.RootView;
                // Applies the configured style to the splash views. The root of the relative
                // layout is passed as the container.
                _splashViewStyleApplicator.ApplyStyle(this, "SplashView", Resource.Id.main_splash_screen, Resource.Id.splash_image, coordinatorLayout);

                //aesthetic - add fade-in animation for splash screen
                relativeLayoutView.Alpha = 0f;
                // The view starts fully transparent, waits 2000 ms, then fades in over 300 ms.
                relativeLayoutView.Visibility = ViewStates.Visible;
                relativeLayoutView.Animate().Alpha(1f).SetDuration(300).SetStartDelay(2000).Start();

                if (refreshCache)
                {
                    // Runs in the background without being awaited, so OnCreate does not block.
                    Task.Run(_clientSession.Value.InitLaunchDarklyAsync);
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error(nameof(SplashActivity), ex.ToString());
                if (!baseCreated)
                    throw;
            }
}

        protected override void OnStart()
        {
            base.OnStart();

            DoMessageSubscriptions();

            // Watching starts in OnStart and stops in OnStop, so a change while stopped is missed.
            // OnResume covers that case by checking the flag directly.
            ViewModel.WatchProperty(nameof(ViewModel.AppInitComplete), ViewModel_OnAppInitCompleteChanged);
        }

        protected override void OnResume()
        {
            base.OnResume();

            _analyticsService.TrackScreenName("AppLoading", "AppLoading", null);
            SendSplashAnalytics();

            // Handles init that finished before the watch was attached or while the activity was
            // stopped.
            if (ViewModel.AppInitComplete)
                ViewModel_OnAppInitCompleteChanged();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel.UnwatchProperty(nameof(ViewModel.AppInitComplete), ViewModel_OnAppInitCompleteChanged);

            base.OnStop();

            DisposeMessageSubscriptions();
        }

        public override void OnBackPressed()
        {
            // Exits only when the previous toast press happened within 2000 ms. For example, last
            // = 10000 and now = 11500 gives 10000 < 9500, which is false, so the activity closes.
            // With now = 12500 the toast is shown again instead.
            if (_lastBackPressTime < (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - ExitTimeMs)
            {
                _exitToast = Android.Widget.Toast.MakeText(this, _translationProvider.Translate("Press again to exit the app."), Android.Widget.ToastLength.Long);
                _exitToast.Show();

                _lastBackPressTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                return;
            }

            _exitToast?.Cancel();

            base.OnBackPressed();
        }

        // Can run from both the property watch and OnResume. The flag is rechecked on the UI
        // thread before navigating.
        void ViewModel_OnAppInitCompleteChanged()
        {
            RunOnUiThread(async () =>
            {
                if (ViewModel.AppInitComplete)
                {
                    var backgroundImage = FindViewById<Android.Widget.ImageView>(Resource.Id.splash_image);
                    // Removes any offscreen layer from the splash image once loading is done.
                    backgroundImage?.SetLayerType(LayerType.None, null);

                    // While ShowContingency is set, navigation does not happen.
                    if (!ViewModel.ShowContingency)
                    {
                        var nextActivityType = await GetAppActivityTypeAsync();

                        var nextActivity = new Intent(Android.App.Application.Context, nextActivityType);

                        // Push payload attributes are copied to the next activity unchanged.
                        if (_args?.ContainsKey("push_attributes") ?? false)
                        {
                            var attributes = _args.GetString("push_attributes");
                            nextActivity.PutExtra("push_attributes", attributes);
                        }

                        if (_args?.ContainsKey("deeplink_url") ?? false)
                        {
                            var deepLinkUrl = _args.GetString("deeplink_url");

                            // A deeplink_url extra from a push replaces the stored canonical URL.
                            // Neither storage call is awaited.
                            KeyValueStorageService.LocalRemoveAsync("canonicalurl").FireAndForget();
                            KeyValueStorageService.LocalInsertAsync("canonicalurl", deepLinkUrl).FireAndForget();
                        }

                        if (_args?.ContainsKey("NOTIFICATION_ID") ?? false)
                        {
                            var id = _args.GetInt("NOTIFICATION_ID");
                            var notificationManager = this.GetSystemService(Context.NotificationService) as Android.App.NotificationManager;
                            // Removes the notification that launched the app, using the id it
                            // carried.
                            notificationManager.Cancel(id);
                        }

                        // When the link targets content in the unsupported list, the next screen
                        // receives it as deep_linked. Otherwise a store link is stored as the
                        // canonical URL. With no link data both checks are false.
                        if (IsLinkedContentNotAvailableInApp(_deepLinkUrl))
                        {
                            nextActivity.PutExtra("deep_linked", _deepLinkUrl);
                        }
                        else if (_deepLinkUrl.Contains("www.store"))
                        {
                            KeyValueStorageService.LocalInsertAsync("canonicalurl", _deepLinkUrl).FireAndForget();
                        }

                        StartActivity(nextActivity);

                        // Starts the next screen with no transition animation.
                        OverridePendingTransition(0, 0);
                    }
                }
            });
        }

        // Onboarding is chosen only when the service asks for it, notification permission is not
        // granted, and the session already has a country. In every other case the tabbed start
        // screen is used.
        async Task<Type> GetAppActivityTypeAsync()
        {
            if (await _keepMeInTheLoopService.Value.ShouldDisplayOnboardingKeepMeInTheLoopAsync())
            {
                var notificationPermissionStatus = await _notificationPermissionService.GetCurrentStatusAsync();
                if (notificationPermissionStatus != NotificationPermissionStatus.Granted && _clientSession.Value.Country != null)
                {
                    return typeof(OnboardingActivity);
                }
            }

            return typeof(StartTabbedActivity);

        }

        void SendSplashAnalytics()
        {
            _analyticsService.SendEventToFirebase("AppLoading", "splash_screen", "loaded");
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Any result for request 113 other than Canceled finishes this activity and launches a
            // new splash, so startup runs again.
            if (requestCode == 113 && resultCode != Result.Canceled)
            {
                Finish();

                StartActivity(new Intent(Android.App.Application.Context, typeof(SplashActivity)));
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        // The hard sign-out finishes first. The back press then goes through the same double-press
        // check as a user press.
        protected async void SignOutMessageReceived(SignoutMessage message)
        {
            await (AlmeTix.Shared.Ioc.Default.GetRequiredService<IKeychainService>() as KeychainService).HardSignOut(true);
            RunOnUiThread(() =>
            {
                OnBackPressed();
            });

        }

        void SelectedCountryInfoMessageReceived(SelectedCountryInfoMessage obj)
        {
            var selectCountry = new Intent(this, typeof(CountrySelectActivity));
            selectCountry.PutExtra("userInitiatedSelector", true);
            // Opens the country selector as user-initiated under request code 117.
            // OnActivityResult only acts on 113, so this result goes to the base class.
            StartActivityForResult(selectCountry, 117);
        }

        // Branch callback. The async work runs without being awaited, and the link properties are
        // not used.
        public void InitSessionComplete(BranchUniversalObject buo, BranchLinkProperties blp)
        {
            InitSessionCompleteAsync(buo);
        }

        private async Task InitSessionCompleteAsync(BranchUniversalObject buo)
        {
            var URLData = await KeyValueStorageService.LocalGetAsync("canonicalurl", "");
            // A URL already stored from a push extra or store link takes precedence. The Branch
            // canonical URL is stored and published only when the key is empty.
            if (string.IsNullOrEmpty(URLData))
            {
                KeyValueStorageService.LocalInsertAsync("canonicalurl", buo.canonicalUrl).FireAndForget();

                _ = MessengerHub.PublishAsync(new BranchDeepLinkMessage(buo.canonicalUrl, NavigationUrlParser.NavigationUrlType.Unknown));
            }
        }

        // Branch session errors are received here and ignored.
        public void SessionRequestError(BranchError error)
        {
        }
    }

}
