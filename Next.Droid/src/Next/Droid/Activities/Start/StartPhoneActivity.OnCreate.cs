/*
 * Sets up the phone start activity when Android creates it. If the client session has no content
 * config yet, it relaunches the splash activity and stops early. Otherwise it subscribes to
 * dispose messages, runs base setup, and styles the splash toolbar area. It then stores the layout
 * views, toolbar and shopping bag fragment in fields and initialises the action bar and drawer.
 * Session watchers and background tracking tasks start last.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.AppBar;
using Next.Droid.Fragments.Common;
using TelmeZo.Extensions;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;


namespace Next.Droid.Activities.Start
{
    public partial class StartPhoneActivity : StartBaseActivity, IToolbarUIController, View.IOnClickListener
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // The flag is static on the generic base type, so it applies to every
            // BaseActivity<PhoneAppViewModel>, not just this instance.
            BaseActivity<PhoneAppViewModel>.CannotActivateTabbedExperiment = true;

            // This is kept in a field rather than a local, so the decision stays available after
            // this method returns.
            _shouldLaunchSplashActivity = _clientSession.ContentConfig == null;

            if (_shouldLaunchSplashActivity)
            {
                // Android requires base.OnCreate even on this early-return path, or the activity
                // fails with SuperNotCalledException.
                base.OnCreate(savedInstanceState);
                LoggingProvider.TrackEvent("SplashActivity relaunch");
                StartActivity(new Intent(Android.App.Application.Context, typeof(SplashActivity)));
                return;
            }

            // Subscribing only while the token is null keeps this instance to a single
            // subscription.
            if (_disposeActivityMessageToken == null)
                _disposeActivityMessageToken = MessengerHub.Subscribe<DisposeActivityMessage>(DisposeActivityMessageReceived);


            CheckCountry();
            base.OnCreate(savedInstanceState);
            ActionsEnabled = true;

            splashViewStyleApplicator.ApplyStyle(this, "SplashView", Resource.Id.dark_next_logo, Resource.Id.RelativeLayoutSplashToolbarContainer, null);

            // The background colour is read as the style holds it, so the "SplashView" style
            // must have one set.
            var style = _controlStyleProvider.GetStyle<SplashViewControlStyle>("SplashView");
            RelativeLayout relativeLayoutSplashToolbarContainer = FindViewById<RelativeLayout>(Resource.Id.RelativeLayoutSplashToolbarContainer);

            // The current layout may not contain the container, so the colour is applied only when
            // it is found.
            if (relativeLayoutSplashToolbarContainer != null)
                relativeLayoutSplashToolbarContainer.SetBackgroundColor(style.BackgroundColor.ToAndroid());

            FindViewById<RelativeLayout>(Resource.Id.ToolbarWrapper).Visibility = ViewStates.Visible;
            fullScreenContainer = FindViewById<FrameLayout>(Resource.Id.simplenav_full_content);
            overlayLayout = FindViewById<LinearLayout>(Resource.Id.simplenav_overlay_content);
            _adTrayLayout = FindViewById<FrameLayout>(Resource.Id.adContentFrameLayout);

            string appNameLabel = GetVersionNumber();
            // A null country or language compares unequal to true and falls to the left-to-right
            // form. For example, a version label of 5.2 gives "5.2V - …" for right-to-left and "…
            // - V5.2" otherwise.
            RateThisApplication = ClientSession.Current?.Country?.SelectedLanguage.IsRightToLeft == true
                ? $"{appNameLabel}V - {"Rate This App".Translate()}"
                : $"{"Rate This App".Translate()} - V{appNameLabel}";

            // Any exception from scanner initialisation is swallowed, so the rest of the setup
            // still runs.
            try
            {
                ZXing.Mobile.MobileBarcodeScanner.Initialize(this.Application);
            }
            catch { }

            VersionTracking.Track();
            appbarLayout = FindViewById<AppBarLayout>(Resource.Id.appbarlayout);
            Toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.main_Toolbar);
            PrimaryNavFrame = FindViewById<FrameLayout>(Resource.Id.primary_nav_frame);
            BrariTraToolTipContainer = FindViewById<FrameLayout>(Resource.Id.brariTraToolTipContainer);
            shoppingBagPhoneFragment = (ShoppingBagPhoneFragment)SupportFragmentManager.FindFragmentById(Resource.Id.shoppingBagSimpleFragment);

            // InitSupportActionBar runs even when no toolbar was found and no support action bar
            // was set.
            if (Toolbar != null) SetSupportActionBar(Toolbar);

            InitSupportActionBar();
            InitDrawer();

            // Watchers and Exponea setup need a live session, but GA id tracking runs either way.
            // The async calls are not awaited, so OnCreate continues at once.
            if (ClientSession.Current.CurrentSession != null)
            {
                AttachCurrentSessionWatchers();
                ConfigureExponeaAsync().FireAndForget();
            }
            TrackGaIdAsync().FireAndForget();

            RunOnUiThread(UpdateBagIconState);

            // Passing false registers callbacks only for fragments of this manager, not for their
            // child fragments.
            SupportFragmentManager.RegisterFragmentLifecycleCallbacks(new FormsAwareFragmentLifecycleCallbacks(_fragmentProvider.Value), false);

            SetUpUIElements();
        }
    }
}
