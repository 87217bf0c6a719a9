using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Extensions;
using Android.Glide;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Browser.CustomTabs;
using AndroidX.Fragment.App;
using BranchXamarinSDK;
using Bumptech.Glide;
using Exponea;
using Firebase.Messaging;
using Java.IO;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Next.Droid.Fragments;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Home;
using Next.Droid.Fragments.LingeriePass;
using Next.Droid.Platform.Infrastructure;
using TelmeZo.Infrastructure;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Android;
using AlmeTix.Android.LingeriePass;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.Views;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.VideoInApp;
using NavigationUrlParser = AlmeTix.Shared.Services.NavigationUrlParser;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Fragment = AndroidX.Fragment.App.Fragment;
using View = Android.Views.View;

namespace Next.Droid.Activities.Start
{
    /// <summary>
    /// Base for the app's start screens. Subclasses supply the toolbar controller and the fragment
    /// navigation. This class handles deep-link analytics, push and in-app message setup,
    /// orientation, loyalty-pass screens and the restart that follows a content change.
    /// </summary>
    public abstract class StartBaseActivity : BaseActivity<PhoneAppViewModel>, Java.Lang.Thread.IUncaughtExceptionHandler, IHasToolbarController, IBranchBUOSessionInterface, INotifyConfigurationChanged
    {
        public abstract IToolbarUIController ToolbarController { get; }

        public abstract int Navigate(Fragment fragment, bool addToBackStack = false, bool drawerIndicatorEnabled = false, string tag = null,
            bool fullScreen = false, ValvaVexTab targetTab = ValvaVexTab.None, bool userActivityToolbar = true, View transitionView = null);

        protected IAnalyticsService AnalyticsService { get; } = Ioc.Default.GetRequiredService<IAnalyticsService>();

        protected IExponeaTrackingService ExponeaTrackingService { get; } = Ioc.Default.GetRequiredService<IExponeaTrackingService>();
        protected IKeychainService KeychainService { get; } = Ioc.Default.GetRequiredService<IKeychainService>();

        protected IDeepLinkService DeepLinkService { get; } = Ioc.Default.GetRequiredService<IDeepLinkService>();

        protected IFeatureService FeatureService { get; } = Ioc.Default.GetRequiredService<IFeatureService>();

        protected IServiceProvider ServiceProvider { get; } = Ioc.Default.GetRequiredService<IServiceProvider>();

        protected IFragmentProvider FragmentProvider { get; } = Ioc.Default.GetRequiredService<IFragmentProvider>();

        protected INotificationPermissionService NotificationPermissionService { get; } = Ioc.Default.GetRequiredService<INotificationPermissionService>();

        protected bool HasPushBeenTracked { get; set; }
        
        protected int? BarcodeTransactionId { get; set; }
        
        private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();

        protected AdTrayFragment AdTrayFragment { get; set; }

        public ShoppingBagPhoneFragment ShoppingBagPhoneFragment { get; protected set; }

        public ShoppingBagViewModel ShoppingBagViewModel { get; protected set; }

        public ImageButton FavouritesImageButton { get; protected set; }

        public FrameLayout PrimaryNavFrame { get; protected set; }

        public bool IsNavigatingToSuperzoom { get; set; }

        public ScreenOrientation AppOrientation { get; set; }

        protected Action CloseVideoPage { get; set; }

        private string _deepLinkType = "N/A";

        private string _deepLinkTitle = "N/A";

        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        private readonly IExponeaSdk _exponea = Ioc.Default.GetRequiredService<IExponeaSdk>();

        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        private readonly ICampaignDetailsExtractor _campaignDetailsExtractor = Ioc.Default.GetRequiredService<ICampaignDetailsExtractor>();

        private readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        public DownloadManager.Request PendingWebViewRequest { get; set; }

        private TinyMessageSubscriptionToken _contentChurnDetectedMessageToken;
        private CatalogueContentVersionTimers _contentVersionTimers;

        private readonly Xamarin.Forms.WeakEventManager _weakEventManager = new Xamarin.Forms.WeakEventManager();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The receiver is registered here but is not kept in a field, so this class never
            // unregisters it.
            var appBroadCastReceiver = new AppBroadcastReceiver(){ParentActivity = this};
            if ((int)Build.VERSION.SdkInt >= 33)
            {
                RegisterReceiver(appBroadCastReceiver,
                    new IntentFilter(DownloadManager.ActionDownloadComplete), ActivityFlags.FromBackground);
            }
            else
            {
                RegisterReceiver(appBroadCastReceiver, new IntentFilter(DownloadManager.ActionDownloadComplete));
            }

            if (Intent?.Extras?.ContainsKey("deep_linked") == true)
            {
                Toast.MakeText(this , _translationProvider.Translate("We're redirecting you to the web to ensure a smooth experience."), ToastLength.Long).Show();
                var targUrl = Intent.Extras.GetString("deep_linked").Replace("www.", "app.");
                LaunchCustomTabFromDeepLink(targUrl);
            }

            InitDeviceOrientation();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Glide is reinitialised on every resume with a handler that loads images at the size
            // given by int.MinValue.
            Android.Glide.Forms.Init(this, new GlideHandler(), false);
            // DoMessageSubscriptions runs on every resume, so any repeat subscriptions are left to
            // the base Subscribe helper.
            DoMessageSubscriptions();
            GlidePrisatixIntercept.Install();
            CheckAndroidTabBarStatus();

        }

        protected void DoMessageSubscriptions()
        {
            //Subscribe to messages
            Subscribe<SaleEventStatusChangedMessage>(SaleEventStatusChangedMessageReceived);
            Subscribe<FeaturesChangedMessage>(FeaturesChangedMessageReceived);
            Subscribe<LingeriePassRecommendationMessage>(LingeriePassMessageReceived);
            Subscribe<LingeriePassDetailsMessage>(LingeriePassDetailsMessageReceived);
        }

        private void FeaturesChangedMessageReceived(FeaturesChangedMessage message)
        {
            CheckAndroidTabBarStatus();
        }

        private void LingeriePassMessageReceived(LingeriePassRecommendationMessage message)
        {
            // Both loyalty-pass messages are ignored while the "brapassport" feature is off.
            if (FeatureService.IsFeatureActive("brapassport"))
            {
                // Navigation and toolbar changes have to run on the UI thread because the messages
                // may come from another thread.
                RunOnUiThread(() =>
                {
                    var fragment = AlmeTix.Shared.DependencyInjection.DependencyInjectionExtensions.Construct<LingeriePassRecommendationFragment>(ServiceProvider);
                    fragment.UpdateLingeriePassToolBarAndMegaNav = UpdateLingeriePassToolBarAndMegaNav;
                    fragment.LingeriePassRecommendationMessage = message;
                    Navigate(fragment, true, false, nameof(LingeriePassRecommendationFragment));
                    // The toolbar title is set after Navigate, so the title of the new fragment
                    // wins over anything navigation sets.
                    UpdateLingeriePassToolBarAndMegaNav(fragment.Title);
                });
            }
        }

        private void LingeriePassDetailsMessageReceived(LingeriePassDetailsMessage message)
        {
            if (FeatureService.IsFeatureActive("brapassport"))
            {
                RunOnUiThread(() =>
                {
                    if (FragmentProvider.TryCreateFragment<LingeriePassDetailsViewModel>(this, out var fragment))
                    {
                        if (fragment is LingeriePassOptionsFragment lingeriePassOptionsFragment)
                        {
                            lingeriePassOptionsFragment.UpdateLingeriePassToolBarAndMegaNav = UpdateLingeriePassToolBarAndMegaNav;
                            lingeriePassOptionsFragment.ViewModel.InitializeWithLaunchDarklyConfig();
                            Navigate(lingeriePassOptionsFragment, true, false, "LingeriePassportOptionsFragment");
                            // This assumes the config response has been loaded by
                            // InitializeWithLaunchDarklyConfig. If it is null, this line throws.
                            UpdateLingeriePassToolBarAndMegaNav(lingeriePassOptionsFragment.ViewModel.LingeriePassConfigResponse.PageTitle);
                        }
                    }
                });
            }
        }

        private void UpdateLingeriePassToolBarAndMegaNav(string pageTitle)
        {
            // PrimaryNavFrame must already be set by the subclass. The toolbar calls are skipped
            // when no controller exists.
            PrimaryNavFrame.Visibility = Android.Views.ViewStates.Gone;
            if (ToolbarController != null) 
            {
                ToolbarController.UpdateToolbarVisibility(true);
                ToolbarController.UpdateOrderTrackingVisibility(false);
                ToolbarController.UpdateCogVisibility(false);
                ToolbarController.UpdateBellButtonVisibility(false, false);
                ToolbarController.AddToolbarTitleText(pageTitle);
                ToolbarController.CenterToolbarTitleText(false);
                ToolbarController.UpdateDisplayHomeVisibility(true);
                ToolbarController.UpdateBrariTraButtonVisibility(false);
                ToolbarController.HideBrariTraToolTip();
                ToolbarController.ToggleToolbarScrolling(true);
                ToolbarController.ShowLoadingIndicator(false);
            }
        }

        protected void LaunchCustomTabFromDeepLink(string targUrl)
        {
            var manager = new CustomTabsActivityManager(this);
            var intent = new CustomTabsIntent.Builder()
                .SetInstantAppsEnabled(false)
                .Build();
            // The warm-up before launch lets the browser start early. A flag value of 0 means no
            // options.
            manager.Warmup(0);
            manager.LaunchUrl(targUrl, intent);
        }

        private void ProcessDeeplinkIfCanonicalUrlExist(string canonicalUrl, BranchLinkProperties blp = null)
        {
            if (blp == null)
            {
                blp = Branch.GetInstance().GetLastReferringBranchLinkProperties();
            }

            var params_primer = _campaignDetailsExtractor.GetCampaignDetailsAttributes(canonicalUrl);
            AnalyticsService.SendEventToFirebase(_firebaseStrings.CampaignDetails, params_primer);

            // The canonical URL from Branch takes precedence over the one passed in. The passed
            // URL is used only when Branch has no "$canonical_url".
            var deepLinkMessage = new DeepLinkMessage(blp.controlParams.GetValueOrDefault("$canonical_url", canonicalUrl));

            // The stored URL is removed before the message is published, so later
            // InitSessionComplete calls do not process the same link again.
            KeyValueStorageService.LocalRemoveAsync("canonicalurl").FireAndForget();
            // The message is published before its analytics fields are filled in below.
            // Subscribers that read those fields right away may see them unset.
            MessengerHub.PublishAsync(deepLinkMessage);

            // The indexers here throw if the extractor's dictionary lacks any of these keys,
            // including "aclid". The ToString calls also throw on null values.
            deepLinkMessage.CampaignTitle = params_primer[_firebaseStrings.Campaign].ToString();
            deepLinkMessage.DeepLinkFeature = params_primer[_firebaseStrings.Medium].ToString();
            deepLinkMessage.DeepLinkChannel = params_primer[_firebaseStrings.Source].ToString();
            deepLinkMessage.ClickIdentifierType = params_primer["aclid"].ToString();

            // For the campaign title, a title from the URL wins. Next comes the Branch
            // "$marketing_title", but only while no in-app title has been recorded ("N/A").
            // Otherwise the recorded in-app title is used.
            if (string.IsNullOrEmpty(deepLinkMessage.CampaignTitle))
            {
                if ((_deepLinkTitle.Equals("N/A") && blp.controlParams.ContainsKey("$marketing_title")))
                {
                    deepLinkMessage.CampaignTitle = blp.controlParams["$marketing_title"];
                }
                else
                {
                    deepLinkMessage.CampaignTitle = _deepLinkTitle;
                }
            }

            if (string.IsNullOrEmpty(deepLinkMessage.DeepLinkFeature))
            {
                deepLinkMessage.DeepLinkFeature = blp.feature;
            }

            // The channel from the URL is always overwritten at this point. An in-app origin uses
            // a fixed label, and every other origin uses the Branch channel.
            if (_deepLinkType.Equals("in_app_notification"))
            {
                deepLinkMessage.DeepLinkChannel = "In-App Notification";
            }
            else
            {
                deepLinkMessage.DeepLinkChannel = blp.channel;
            }

            // Any click identifier marks the link as paid search. The identifier decides the
            // channel only when Branch supplied none, and unknown identifiers leave the channel
            // empty.
            if (!string.IsNullOrEmpty(deepLinkMessage.ClickIdentifierType))
            {
                deepLinkMessage.DeepLinkFeature = "paid search";
                if (string.IsNullOrEmpty(deepLinkMessage.DeepLinkChannel))
                {
                    switch (deepLinkMessage.ClickIdentifierType)
                    {
                        case "gclid":
                            deepLinkMessage.DeepLinkChannel = "Google";
                            break;
                        case "gbraid":
                            deepLinkMessage.DeepLinkChannel = "Google";
                            break;
                        case "wbraid":
                            deepLinkMessage.DeepLinkChannel = "Google";
                            break;
                        case "dclid":
                            deepLinkMessage.DeepLinkChannel = "Google";
                            break;
                        case "fbclid":
                            deepLinkMessage.DeepLinkChannel = "Facebook";
                            break;
                        case "msclkid":
                            deepLinkMessage.DeepLinkChannel = "Bing";
                            break;
                        case "twclid":
                            deepLinkMessage.DeepLinkChannel = "Twitter";
                            break;
                        case "yclid":
                            deepLinkMessage.DeepLinkChannel = "Yahoo";
                            break;
                        case "zanpid":
                            deepLinkMessage.DeepLinkChannel = "Awin";
                            break;
                    }
                }
            }

            // An empty or "N/A" type is reported as "Non-Push/Other".
            if (!string.IsNullOrEmpty(_deepLinkType) && !_deepLinkType.Equals("N/A"))
            {
                deepLinkMessage.DeepLinkType = _deepLinkType;
            }
            else
            {
                deepLinkMessage.DeepLinkType = "Non-Push/Other";
            }

            var parameters = new Dictionary<object, object>
            {
                { "deep_link_campaign", deepLinkMessage?.CampaignTitle ?? "N/A" },
                { "deep_link_type", deepLinkMessage?.DeepLinkType ?? "Non-Push/Other" },
                { "deep_link_url", deepLinkMessage?.CanonicalUrl ?? "N/A" },
                { "deep_link_feature", deepLinkMessage?.DeepLinkFeature ?? "Unknown" },
                { "deep_link_channel", deepLinkMessage?.DeepLinkChannel ?? "N/A" },
                { "deep_link_click_identifier", deepLinkMessage?.ClickIdentifierType ?? "N/A" },
            };

            AnalyticsService.SendEventToFirebase("deep_link_begin", parameters);
        }

        private void CheckAndroidTabBarStatus()
        {
            // The tabbed and untabbed layouts live in different activities. When the
            // "AndroidTabBar" flag no longer matches the running activity type, the app goes back
            // through SplashActivity so it can choose the right one. This runs on every resume and
            // on every feature change.
            if (FeatureService.IsFeatureActive("AndroidTabBar") != (this is StartTabbedActivity))
            {
                this.RunOnUiThread(async () =>
                {
                    // The short delay posts the relaunch after the current resume or message
                    // handling has finished, instead of finishing the activity in the middle of
                    // it.
                    await Task.Delay(100);
                    var intent = new Intent(this, typeof(SplashActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                    Finish();
                });
            }
        }

        public virtual void SaleEventStatusChangedMessageReceived(SaleEventStatusChangedMessage message)
        {
            RunOnUiThread(() => ViewModel.UpdatePrimaryNavigationAsync().FireAndForget());
        }

        public void PopBraritraFragments()
        {           
            // The loop walks the back stack from the top down, so the indices still to be read are
            // not shifted by earlier pops.
            for (int i = SupportFragmentManager.BackStackEntryCount - 1; i >= 0; i--)
            {
                var backStackEntry = SupportFragmentManager.GetBackStackEntryAt(i);
                if (backStackEntry != null)
                {
                    if (backStackEntry.Name == "BraritraPinFragment" ||
                        backStackEntry.Name == "BraritraCardFragment" ||
                        backStackEntry.Name == "BraritraWebViewFragment" ||
                        backStackEntry.Name == "BraritraExperianFragment")
                    {
                        // Each pop is inclusive, so it also removes every entry above the matching
                        // one.
                        _essentials.InvokeOnMainThreadAsync(() => SupportFragmentManager.PopBackStackImmediate(backStackEntry.Id,
                            AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive));
                    }
                }
            }
        }

        public void PopBackToBarcodeFragment(bool popBackBarcodeFragment = false)
        {
            if (BarcodeTransactionId.HasValue)
            {
                RunOnUiThread(() =>
                {
                    // Flag 0 pops back to the barcode transaction but keeps it. The optional
                    // second pop then removes the barcode entry as well.
                    SupportFragmentManager.PopBackStack(BarcodeTransactionId.Value, 0);
                    if (popBackBarcodeFragment)
                    {
                        SupportFragmentManager.PopBackStack();
                    }
                });
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The subscription lasts from OnStart until OnStop, so a content change is only acted
            // on while the activity is visible.
            _contentChurnDetectedMessageToken =
                MessengerHub.Subscribe<ContentChurnDetectedMessage>(ContentChurnDetectedMessageReceived);

            // A missing or unparsable interval falls back to 60000, which is the value passed to
            // the content version timers. A value of "30000", for example, parses to 30000.0 and
            // is used as it stands.
            _ = !double.TryParse(_clientSession.ContentConfig?.RepeatContentVersionCallIn, out var repeatContentVersionCallIn) ? repeatContentVersionCallIn = 60000 : repeatContentVersionCallIn;

            // The timers are resolved once and then reused across later start and stop cycles of
            // the same activity.
            _contentVersionTimers ??= ServiceProvider.GetRequiredService<CatalogueContentVersionTimers>();

            try
            {
                // The NullReferenceException from the timers is swallowed, so a failure to start
                // them never stops the activity from starting. The same applies when they are
                // stopped in OnStop.
                _contentVersionTimers.StartContentVersionUpdateTimers(repeatContentVersionCallIn);
            }
            catch (NullReferenceException)
            {
            }
        }

        protected void ContentChurnDetectedMessageReceived(ContentChurnDetectedMessage message)
        {
            ForceRestartApplication();
        }

        protected override void OnStop()
        {
            // The token is disposed and then cleared so that the next OnStart creates a fresh
            // subscription and does not keep a disposed token.
            _contentChurnDetectedMessageToken?.Dispose();
            _contentChurnDetectedMessageToken = null;

            try
            {
                _contentVersionTimers?.StopContentVersionUpdateTimers();
            }
            catch (NullReferenceException)
            {
            }
            base.OnStop();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Deletes files and directories depth-first and stops at the first child that cannot be
        /// deleted. A directory is deleted only after all its children are gone.
        /// </summary>
        public bool DeleteDir(File dir)
        {
            if (dir != null && dir.IsDirectory)
            {
                var children = dir.List();
                for (var i = 0; i < children.Length; i++)
                {
                    if (!DeleteDir(new File(dir, children[i])))
                    {
                        return false;
                    }
                }
                return dir.Delete();
            }
            else if (dir != null && dir.IsFile)
            {
                return dir.Delete();
            }
            else
            {
                var ext = dir.Name.Substring(dir.Name.LastIndexOf('.') + 1);
                return ext == "db" && dir.Delete();
            }
        }

        public void UncaughtException(Java.Lang.Thread thread, Java.Lang.Throwable ex)
        {}

        /// <summary>
        /// Force Application restart, use wisely
        /// </summary>
        public void ForceRestartApplication()
        {
            // The "refreshCache" extra goes to the relaunched activity, which receives it through
            // the launch intent.
            var extras = new Bundle();
            extras.PutBoolean("refreshCache", true);

            var packageManager = BaseContext.PackageManager;
            // GetLaunchIntentForPackage can return null. The following lines use the result
            // without checking it.
            var intent = packageManager.GetLaunchIntentForPackage(BaseContext.PackageName);
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.PutExtras(extras);

            const int PENDING_INTENT_FLAGS = (int)(PendingIntentFlags.CancelCurrent | PendingIntentFlags.Immutable);
            // CancelCurrent drops any restart intent that is still pending before creating this
            // one, so repeated restarts leave only one scheduled launch.
            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, (PendingIntentFlags)PENDING_INTENT_FLAGS);

            AlarmManager mgr = (AlarmManager)GetSystemService(Context.AlarmService);
            // The alarm fires one second after the call, using wall-clock time. The process has to
            // exit within that second, so the relaunch starts in a new process.
            mgr.Set(AlarmType.Rtc, Java.Lang.JavaSystem.CurrentTimeMillis() + 1000, pendingIntent);

            //Close Currently running instance
            Java.Lang.JavaSystem.Exit(1);
        }

        private void InitDeviceOrientation()
        {
            // The idiom name decides the Default case. Tablets may rotate freely and phones stay
            // in portrait.
            var device = DeviceInfo.Idiom.ToString();
            var pseOrientation = _valueProvider.ForceSupportedOrientations;
            switch (pseOrientation)
            {
                case ForceOrientation.None:
                    AppOrientation = ScreenOrientation.FullSensor;
                    break;
                case ForceOrientation.ForcePortrait:
                    AppOrientation = ScreenOrientation.Portrait;
                    break;
                case ForceOrientation.ForcePortraitPhoneOnly:
                    AppOrientation = device.Contains("Tablet", StringComparison.OrdinalIgnoreCase) ? ScreenOrientation.FullSensor : ScreenOrientation.Portrait;
                    break;
            }

            // Passing true here marks the initial report. Configuration changes later report
            // false, and only when orientation is forced.
            AnalyticsService.TrackDeviceOrientation(true);
        }

        protected void SendDeepLinkEventToFirebase(DeepLinkMessage message, string deepLinkJourneyAction)
        {
            // When the activity was opened from a push, the push attributes override the type, the
            // channel and, if present and non-empty, the campaign title of the message.
            var extras = Intent?.Extras;
            if (extras != null && extras.ContainsKey("push_attributes"))
            {
                string pushAttributes = extras.GetString("push_attributes");
                if (!string.IsNullOrEmpty(pushAttributes))
                {
                    // Invalid JSON in the push attributes throws out of this method.
                    var pushData = JsonConvert.DeserializeObject<Dictionary<string, object>>(pushAttributes);
                    message.DeepLinkType = "push_notification";
                    message.DeepLinkChannel = "Push Notification";
                    if (pushData.TryGetValue("campaign_name", out var campaignName) &&
                        !string.IsNullOrEmpty(campaignName.ToString()))
                    {
                        message.CampaignTitle = campaignName.ToString();
                    }
                }
            }

            var parameters = new Dictionary<object, object>
            {
                { "deep_link_campaign", message.CampaignTitle ?? "N/A" },
                { "deep_link_type", message.DeepLinkType ?? "Non-Push/Other" },
                { "deep_link_url", message.CanonicalUrl ?? "N/A" },
                { "deep_link_journey", deepLinkJourneyAction },
                { "deep_link_feature", message.DeepLinkFeature ?? "Unknown"},
                { "deep_link_channel", message.DeepLinkChannel ?? "N/A"},
                { "deep_link_click_identifier", message.ClickIdentifierType ?? "N/A"},
            };

            // A link that could not be classified is reported again under "deep_link_fail" with
            // its URL.
            if (message.UrlType == NavigationUrlParser.NavigationUrlType.Unknown)
            {
                parameters.Add("deep_link_fail", message.CanonicalUrl);
            }
 
            AnalyticsService.SendEventToFirebase("deep_link", parameters);
        }

        /// <inheritdoc cref="OnConfigurationChanged(Android.Content.Res.Configuration)"/>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Listeners are held through weak references, so subscribers that are not removed do
            // not keep this activity alive.
            _weakEventManager.HandleEvent(this, new ConfigurationChangedEventArgs(newConfig), nameof(ConfigurationChanged));
            if (_valueProvider.ForceSupportedOrientations != ForceOrientation.ForcePortraitPhoneOnly)
            {
                AnalyticsService.TrackDeviceOrientation(false);
            }
        }

        protected async Task OpenPlayStoreAsync()
        {
            string playstoreUrl = $"https://play.google.com/store/apps/details?id={this.PackageName}";
            // This check is always true, because the URL is built from a constant prefix.
            if (!string.IsNullOrEmpty(playstoreUrl))
            {
                bool canOpenUrl = await Launcher.CanOpenAsync(playstoreUrl);
                if (canOpenUrl)
                {
                    await Launcher.OpenAsync(playstoreUrl);
                }
            }
        }

        private async Task GetAndroidPushTokenIfPresentAsync()
        {
            try
            {
                var token = await FirebaseMessaging.Instance.GetToken();
                // A token is sent to the tracking service only when its configuration is valid.
                // Status tracking still runs either way.
                if (token != null && ExponeaTrackingService.IsValidExponeaConfiguration)
                {
                    ExponeaTrackingService.TrackPushNotificationToken(token.ToString());
                }

                //track push authorisation status
                await SetPushAuthorisationStatusAsync();

                // "unavailable" stands in when no token was returned.
                await TrackNotificationStatusChange(token?.ToString() ?? "unavailable");
                token = null;
            }
            catch (Exception)
            {
                var properties = new Dictionary<string, object>
                {
                    { "authorisation_Status", "not_authorised" }
                };

                ExponeaTrackingService.TrackEvent("push_token", properties);
            }
        }

        private async Task SetPushAuthorisationStatusAsync()
        {
            var status = await NotificationPermissionService.GetCurrentStatusAsync();
            var isAuthorized = status == NotificationPermissionStatus.Authorized;
            var properties = new Dictionary<string, object>
            {
                {
                    "authorisation_Status",
                    isAuthorized
                        ? "authorised"
                        : "not_authorised"
                },
                {
                    "platform", "Android"
                }
            };
            ExponeaTrackingService.TrackEvent("push_token", properties);
        }

        private async Task TrackNotificationStatusChange(string deviceToken)
        {
            const string NotificationStatusKey = "AndroidNotificationStatus";
            var status = await NotificationPermissionService.GetCurrentStatusAsync();
            var currentStatus = status == NotificationPermissionStatus.Authorized;
            // The stored value defaults to false, so the first run with permission granted counts
            // as a change and is tracked.
            var storedStatus = await KeyValueStorageService.LocalGetAsync(NotificationStatusKey, false);
            if (currentStatus != storedStatus)
            {
                // The status is tracked without being awaited. The new status is stored right
                // away, so each change is reported once.
                NotificationPermissionService.TrackNotificationStatus(deviceToken, currentStatus);
                await KeyValueStorageService.LocalInsertAsync(NotificationStatusKey, currentStatus);
            }
        }

        protected async Task ConfigureExponeaAsync()
        {
            // Configuration waits two seconds before it runs, which delays it until after startup.
            await Task.Delay(2000);
            if (ExponeaTrackingService.IsValidExponeaConfiguration)
            {
                var configuration = new Configuration(ExponeaTrackingService.ExponeaProjectToken, ExponeaTrackingService.ExponeaAccessToken, ExponeaTrackingService.ExponeaBaseUrl);

                if (configuration != null)
                {
                    configuration.DefaultProperties = new Dictionary<string, object>();
                    // Automatic session tracking is turned off because TrackExponeaSession sends
                    // its own "session_start" event right after configuration.
                    configuration.AutomaticSessionTracking = false;
                    configuration.AndroidConfiguration = new AndroidConfiguration(true)
                    {
                        AutomaticPushNotification = true,
                        PushIcon = "ic_notification_icon",
                    };

                    _exponea.Configure(configuration);
                    TrackExponeaSession();
                    _exponea.SetInAppMessageDelegate(true, true, async (message, buttonText, buttonUrl, _) =>
                    {
                        if (!string.IsNullOrEmpty(buttonUrl))
                        {
                            // This special button value turns on "keep me logged in" and does no
                            // navigation or tracking.
                            if (buttonUrl == "keep_me_logged_in")
                            {
                                KeychainService.KeepMeLoggedInEnabled = true;
                            }
                            else
                            {
                                var deepLinkMessage = new DeepLinkMessage(buttonUrl) { CampaignTitle = message.Name ?? "N/A" };
                                if (buttonUrl.Contains("#openmsite", StringComparison.OrdinalIgnoreCase))
                                {
                                    var substringArray = buttonUrl.Split("#openmsite", StringSplitOptions.None);
                                    buttonUrl = substringArray.FirstOrDefault();
                                    if (Uri.TryCreate(buttonUrl, UriKind.RelativeOrAbsolute, out var canonicalUri))
                                    {
                                        await Browser.OpenAsync(canonicalUri);
                                    }
                                }
                                else if (buttonUrl.Contains("appstore", StringComparison.OrdinalIgnoreCase))
                                {
                                    await OpenPlayStoreAsync();
                                    SendDeepLinkEventToFirebase(deepLinkMessage, "appstore");
                                }
                                else if (buttonUrl.Contains("settings", StringComparison.OrdinalIgnoreCase))
                                {
                                    RunOnUiThread(() =>
                                    {
                                        _essentials.ShowSettingsUI();
                                    });
                                    SendDeepLinkEventToFirebase(deepLinkMessage, "settings");
                                }
                                else
                                {
                                    // The callback runs only if the service accepts the link. It
                                    // records the in-app origin that
                                    // ProcessDeeplinkIfCanonicalUrlExist later reads for type and
                                    // title.
                                    DeepLinkService.ProcessInAppDeepLink(buttonUrl, () =>
                                    {
                                        MessengerHub.PublishAsync(deepLinkMessage);
                                        _deepLinkType = "in_app_notification";
                                        _deepLinkTitle = deepLinkMessage.CampaignTitle;
                                    });
                                }
                                
                                // The tracked URL is the trimmed one when "#openmsite" was
                                // present.
                                ExponeaTrackingService.TrackInAppEvent(buttonText, buttonUrl);
                            }
                        }
                    });

                    await GetAndroidPushTokenIfPresentAsync();
                }
            }
        }

        protected void TrackPushClicked(Bundle args)
        {
            // An empty value is logged and skipped. Invalid JSON is logged and not rethrown.
            if (args.ContainsKey("push_attributes"))
            {
                var pushAttributes = args.GetString("push_attributes");
                if (string.IsNullOrEmpty(pushAttributes))
                {
                    LoggingProvider.TrackEvent("MainApplication", "Value cannot be null");
                    return;
                }

                try
                {
                    var pushData = JsonConvert.DeserializeObject<Dictionary<string, object>>(pushAttributes);
                    ExponeaTrackingService.TrackEvent("campaign", pushData);
                }
                catch (Exception ex)
                {
                    LoggingProvider.TrackEvent("MainApplication", ex.Message);
                }
            }
        }

        protected void SetupHomepageAdTray(EventHandler onTrayDismissed)
        {
            if (FragmentProvider.TryCreateFragment<AdTrayViewModel>(this, out var fragment)
                && fragment is AdTrayFragment trayFragment)
            {
                AdTrayFragment = trayFragment;
                var transaction = SupportFragmentManager.BeginTransaction();
                // The tray requires the layout to contain Resource.Id.adTray. The dismiss handler
                // is attached after the commit is scheduled.
                transaction.Add(Resource.Id.adTray, AdTrayFragment);
                transaction.Commit();
                AdTrayFragment.TrayDismissed += onTrayDismissed;
            }
        }

        protected void DisplayVideoErrorMessageReceived(DisplayVideoErrorMessage displayVideoErrorMessage)
        {
            RunOnUiThread(() =>
            {
                // The dialog appears only when the top fragment is the video page. Cancelling it
                // closes that page through CloseVideoPage when one is set.
                if (SupportFragmentManager.Fragments.LastOrDefault()?.Tag == "VideoPageFragment")
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetNegativeButton(displayVideoErrorMessage.CancelTitle,
                    delegate
                    {
                        CloseVideoPage?.Invoke();
                    });
                    builder.SetTitle(displayVideoErrorMessage.Title);
                    builder.SetMessage(displayVideoErrorMessage.Message);
                    builder.Show();
                }
            });
        }

        public void InitSessionComplete(BranchUniversalObject buo, BranchLinkProperties blp)
        {
            _essentials.BeginInvokeOnMainThread(async () =>
            {
                var branchDeepLinkUrl = await KeyValueStorageService.LocalGetAsync("canonicalurl", defaultValue: string.Empty);
                // The Branch object's canonical URL wins. The URL stored under "canonicalurl" is
                // the fallback.
                var canonicalUrl = string.IsNullOrEmpty(buo.canonicalUrl) ? branchDeepLinkUrl : buo.canonicalUrl;
                DeepLinkService.ProcessDeepLink(canonicalUrl, () =>
                {
                    ProcessDeeplinkIfCanonicalUrlExist(canonicalUrl);
                });
            });
        }

        protected void InitSessionComplete()
        {
            // This overload, with no Branch data, uses only the stored URL, and attribution reads
            // the last Branch link properties.
            _essentials.BeginInvokeOnMainThread(async () =>
            {
                var intentDeepLinkUrl = await KeyValueStorageService.LocalGetAsync("canonicalurl", defaultValue: string.Empty);
                DeepLinkService.ProcessDeepLink(intentDeepLinkUrl, () =>
                {
                    ProcessDeeplinkIfCanonicalUrlExist(intentDeepLinkUrl);
                });
            });
        }
        
        protected void OnboardingMessageReceived(OnboardingMessage onboardingMessage)
        {
            RunOnUiThread(() =>
            {
                _essentials.ShowSettingsUI();
            });
        }

        private void TrackExponeaSession()
        {
            var parameters = new Dictionary<string, object>
            {
                { "platform", "android" },
                { "os_name", "Android" },
                { "app_version", VersionTracking.CurrentVersion },
                { "device_model", DeviceInfo.Model },
                { "device_type", "mobile" },
                { "os_version", DeviceInfo.VersionString },
                { "sdk", "AndroidSDK" }
            };
            ExponeaTrackingService.TrackEvent("session_start", parameters);
        }

        public void SessionRequestError(BranchError error)
        {
            LoggingProvider.TrackEvent("MainApplication", error.ErrorMessage);
        }

        public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged
        {
            add => _weakEventManager.AddEventHandler(value);
            remove => _weakEventManager.RemoveEventHandler(value);
        }

        private class GlideHandler : IGlideHandler
        {
            public bool Build(ImageView imageView, Xamarin.Forms.ImageSource source, RequestBuilder builder, System.Threading.CancellationToken token)
            {
                // int.MinValue is passed as the override size to every Glide request, and
                // returning true tells the caller the load has been handled.
                builder.Override(int.MinValue).Into(imageView);
                return true;
            }
        }
    }
}
