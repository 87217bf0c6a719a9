/*
 * Builds and drives the app's toolbar by installing an inflated header as the activity's support
 * action bar custom view, styling it from the AppHeaderView style, and wiring a home logo plus
 * bell, settings, order-tracking and pay buttons to actions the caller supplies. Each Update
 * method recomputes one button's visibility from the caller's flag combined with feature switches
 * and session state, and the Init methods call those same Update methods, so startup and later
 * refreshes follow one rule. Title text or a centred seasons logo can replace the home logo, with
 * padding chosen from text direction and from a home-as-up flag that UpdateCogVisibility keeps in
 * step. A pay tooltip is built lazily, faded in and out with a value animator, and destroyed once
 * it is hidden.
 */
using System;
using System.Threading.Tasks;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Preferences;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Google.Android.Material.AppBar;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using TelmeZo.Infrastructure;
using AlmeTix.Android;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;
using App = Android.App.Application;

namespace Next.Droid.UIControllers
{
    /// <summary>
    /// Derives from Java.Lang.Object so it can implement the Java View.IOnClickListener interface
    /// and be passed to SetOnClickListener, which the tooltip uses to route taps back to OnClick.
    /// </summary>
    public class ToolbarUIController : Java.Lang.Object, IToolbarUIController, View.IOnClickListener
    {
        public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }

        /// <summary>
        /// Read live from the activity on every access, so after SetSupportActionBar installs
        /// another toolbar this returns the new bar rather than the one set up in the constructor.
        /// </summary>
        public AndroidX.AppCompat.App.ActionBar SupportActionBar => _activity.SupportActionBar;

        /// <summary>
        /// These public views are assigned during construction, either from the activity or from
        /// the inflated header, and the Update methods below keep resetting their visibility and
        /// enabled state.
        /// </summary>
        public TextView ToolbarTitleText;
        public ImageView TrackOrdersButton;
        public ImageView CogButton;
        public ImageView BrariTraButton;

        ImageView _bellButton;
        TextView _bellBadgeTextView;

        /// <summary>
        /// Every service is resolved from the global container as the instance is created, before
        /// the constructor body runs, so a missing registration makes GetRequiredService throw and
        /// construction fails.
        /// </summary>
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IControlStyleProvider _controlStyleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IKeychainService _keychainProvider = Ioc.Default.GetRequiredService<IKeychainService>();
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly IExponeaAppInboxService _exponeaAppInboxService = Ioc.Default.GetRequiredService<IExponeaAppInboxService>();

        private AppCompatActivity _activity;
        private Context _context;
        private AppBarLayout _appbarLayout;
        private AppHeaderViewStyle _appHeaderStyle;
        private AppHeaderViewStyle _seasonsLogoStyle;
        private View _toolbarHeader;
        private readonly Action _bellButtonClick;
        private Action _orderButtonClick;
        private Action _brariTraButtonClick;
        private Action _cogButtonClick;
        private ImageView _logoImageView;
        private ImageView _departmentLogo;
        private ImageView _brariTraButtonHintOval;
        /// <summary>
        /// Null while no tooltip exists; ShowBrariTraToolTip builds it on demand, and the end of
        /// HideBrariTraToolTip's fade removes it, disposes it and sets it back to null.
        /// </summary>
        private ConstraintLayout _brariTraToolTipConstraintLayout;
        private FrameLayout _brariTraToolTipContainer;
        private BaseNextLoadingSpinnerView _loadingSpinnerView;
        /// <summary>
        /// Mirrors the last value given to SetDisplayHomeAsUpEnabled through
        /// UpdateDisplayHomeVisibility, and both centring methods read it to choose padding. It
        /// starts false, which is what the constructor first passes to the action bar.
        /// </summary>
        private bool _isDisplayHomeEnabled;

        /// <summary>
        /// The pay button needs the "BrariTra" feature, plus either the NPUI cookie set to true or a
        /// signed-in flag in the keychain. A null cookie object counts as false.
        /// </summary>
        private bool ShouldShowBrariTraButton =>
            _featureService.IsFeatureActive("BrariTra") &&
            (_clientSession.AppCookies?.NPUI == true || (_keychainProvider?.BrariTraUserSignedIn ?? false));

        /// <summary>
        /// Every view is looked up here, so the activity must already have its content view with
        /// appbar, toolbar and braritra_tooltip_container. Any click action may be null, because
        /// each one is invoked with ?.
        /// </summary>
        public ToolbarUIController(AppCompatActivity activity, Context context, Action cogButtonClick, Action orderButtonClick, Action brariTraButtonClick, Action bellButtonClick)
        {
            _activity = activity;
            _context = context;

            _appbarLayout = activity.FindViewById<AppBarLayout>(Resource.Id.appbar);

            Toolbar = activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            _brariTraToolTipContainer = activity.FindViewById<FrameLayout>(Resource.Id.braritra_tooltip_container);

            _brariTraButtonClick = brariTraButtonClick;
            _orderButtonClick = orderButtonClick;
            _cogButtonClick = cogButtonClick;
            _bellButtonClick = bellButtonClick;

            // Inflated with a null root, so the header gets no parent layout params from its XML;
            // SetCustomView below gives it full width and wrapped height instead.
            _toolbarHeader = activity.LayoutInflater.Inflate(Resource.Layout.tool_bar, null);

            _loadingSpinnerView = _toolbarHeader.FindViewById<BaseNextLoadingSpinnerView>(Resource.Id.navigationLoadingSpinner);
            // The spinner starts visible and stays so until a caller runs
            // ShowLoadingIndicator(false).
            _loadingSpinnerView.SetVisibility(true);

            // Installing the toolbar first makes SupportActionBar refer to it, so the calls that
            // follow configure this toolbar and attach the header as its custom view.
            _activity.SetSupportActionBar(Toolbar);
            _activity.SupportActionBar.SetCustomView(_toolbarHeader, new AndroidX.AppCompat.App.ActionBar.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            _activity.SupportActionBar.SetDisplayHomeAsUpEnabled(_isDisplayHomeEnabled);
            _activity.SupportActionBar.SetHomeButtonEnabled(true);
            _activity.SupportActionBar.SetDisplayShowTitleEnabled(true);
            _activity.SupportActionBar.SetDisplayShowCustomEnabled(true);

            ToolbarTitleText = activity.FindViewById<TextView>(Resource.Id.tool_bar_title);
            // Both styles are fetched once and kept: the header style drives colours, the logo
            // size and the logo tint, and the seasons style drives the department logo size.
            _appHeaderStyle = _controlStyleProvider.GetStyle<AppHeaderViewStyle>("AppHeaderView");
            _seasonsLogoStyle = _controlStyleProvider.GetStyle<AppHeaderViewStyle>("SeasonsLogoStyle");
            Toolbar.SetBackgroundColor(_appHeaderStyle.HeaderBackgroundColour.ToAndroid());
            ToolbarTitleText.SetTextColor(_appHeaderStyle.HeaderForegroundColour.ToAndroid());
            ToolbarTitleText.SetBackgroundColor(_appHeaderStyle.HeaderBackgroundColour.ToAndroid());
            _toolbarHeader.SetBackgroundColor(_appHeaderStyle.HeaderBackgroundColour.ToAndroid());
            _loadingSpinnerView.SetBackgroundColor(_appHeaderStyle.HeaderBackgroundColour.ToAndroid());
            _departmentLogo = _toolbarHeader.FindViewById<ImageView>(Resource.Id.departmentLogo);

            // Each Init finds its view in the header, sets images and accessibility text, then
            // calls the matching Update method. As a result InitCogButton shows the cog and turns
            // home-as-up back off.
            InitBellButton();
            InitLogoImage();

            InitCogButton();
            InitTrackOrdersButton();
            InitBrariTraButton();
        }

        /// <summary>
        /// Sets up the home logo: its size is converted from the style's dips to pixels, and it can
        /// optionally be re-centred, tinted, given press feedback and made to navigate home.
        /// </summary>
        private void InitLogoImage()
        {
            _logoImageView = _toolbarHeader.FindViewById<ImageView>(Resource.Id.logo);
            _logoImageView.SetImageResource(Resource.Drawable.logo_sheet_next_24);
            _logoImageView.LayoutParameters.Width = _pixelDipConverter.GetPixelFromDips((float)_appHeaderStyle.HeaderLogoSizeInDips.Width);
            _logoImageView.LayoutParameters.Height = _pixelDipConverter.GetPixelFromDips((float)_appHeaderStyle.HeaderLogoSizeInDips.Height);
            _logoImageView.ContentDescription = _translationProvider.Translate("Home");
            // For centre alignment the logo leaves any chain and is pinned to the parent on all
            // four sides, with a 72 dp margin at the end, so it centres in the header width minus
            // that margin.
            if(_appHeaderStyle.HeaderLogoAlignment == AppHeaderLogoAlignment.Center)
            {
                int marginStartEnd = _pixelDipConverter.GetPixelFromDips(72);
                ConstraintLayout constraintLayout = _toolbarHeader as ConstraintLayout;
                ConstraintSet constraintSet = new ConstraintSet();
                constraintSet.Clone(constraintLayout);
                constraintSet.RemoveFromHorizontalChain(Resource.Id.logo);
                constraintSet.RemoveFromVerticalChain(Resource.Id.logo);

                constraintSet.Connect(Resource.Id.logo, (int)ConstraintSet.Start, ConstraintSet.ParentId, (int)ConstraintSet.Start);
                constraintSet.Connect(Resource.Id.logo, (int)ConstraintSet.End, ConstraintSet.ParentId, (int)ConstraintSet.End, marginStartEnd);

                constraintSet.Connect(Resource.Id.logo, (int)ConstraintSet.Top, ConstraintSet.ParentId, (int)ConstraintSet.Top);
                constraintSet.Connect(Resource.Id.logo, (int)ConstraintSet.Bottom, ConstraintSet.ParentId, (int)ConstraintSet.Bottom);
                constraintSet.ApplyTo(constraintLayout);
            }

            // The tint has to be set here first, because the touch handler only swaps it for the
            // pressed colour and then restores it.
            SetLogoImageViewTint(_appHeaderStyle);
            _logoImageView.Touch += (tSender, tEventArgs) =>
            {
                switch (tEventArgs.Event.Action)
                {
                    case MotionEventActions.Down:
                        _logoImageView.SetColorFilter(_colorResources.HeaderLogoOnPressedColor.ToAndroid());
                        break;
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        SetLogoImageViewTint(_appHeaderStyle);
                        break;
                }
                // Leaving Handled false lets the view still process the touch itself, so the Click
                // handler below fires after the press tint has been applied.
                tEventArgs.Handled = false;
            };

            _logoImageView.Click += (sender, e) =>
            {
                // The home message is published without awaiting, and if MessageHub.Current is
                // null no message goes out while the analytics event is still sent.
                MessageHub.Current?.PublishAsync(new HomeMessage());
                _analytics.SendEventToFirebase("header", "next_icon", "back to homepage");
            };
        }

        private void InitBellButton()
        {
            _bellButton = _toolbarHeader.FindViewById<ImageButton>(Resource.Id.bellButton);
            _bellButton.SetImageResource(Resource.Drawable.bell);
            _bellButton.SetScaleType(ImageView.ScaleType.Center);
            _bellButton.Click += (object sender, EventArgs e) => _bellButtonClick?.Invoke();
            _bellBadgeTextView = _toolbarHeader.FindViewById<TextView>(Resource.Id.messageCounter);

            // The bell is only a candidate here; UpdateBellButtonVisibility shows it only when the
            // app inbox feature is active and the session has a notification email address.
            UpdateBellButtonVisibility(true);
        }

        /// <summary>
        /// Awaits a message fetch first, then sets the badge from the unread priority count. For
        /// example, a count of 3 with a visible bell and the indicator feature on shows "3"; a
        /// count of 0 or a hidden bell hides the badge.
        /// </summary>
        private async Task ToggleNotificationsIcon(bool isBellVisible, bool forceRefresh)
        {
            await _exponeaAppInboxService.GetMessagesAsync(forceRefresh);
            var unreadCount = _exponeaAppInboxService.GetUnreadPriorityMessagesCount();
            if (unreadCount > 0 && isBellVisible && _featureService.IsFeatureActive("appinboxiconindicator"))
            {
                _bellBadgeTextView.Text = unreadCount.ToString();
                _bellBadgeTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                _bellBadgeTextView.Visibility = ViewStates.Gone;
            }
        }

        private void InitTrackOrdersButton()
        {
            TrackOrdersButton = _toolbarHeader.FindViewById<ImageButton>(Resource.Id.imageButton);
            TrackOrdersButton.ContentDescription = _translationProvider.Translate("Track orders");
            TrackOrdersButton.SetImageResource(Resource.Drawable.track);
            TrackOrdersButton.SetScaleType(ImageView.ScaleType.Center);
            TrackOrdersButton.Click += (object sender, EventArgs e) =>
            {
                // The button is disabled before the action runs, so further taps do nothing until
                // UpdateOrderTrackingVisibility sets Enabled again.
                TrackOrdersButton.Enabled = false;
                _orderButtonClick?.Invoke();
            };

            UpdateOrderTrackingVisibility(true);
        }

        private void InitBrariTraButton()
        {
            BrariTraButton = _toolbarHeader.FindViewById<ImageButton>(Resource.Id.brariTraButton);
            _brariTraButtonHintOval = _toolbarHeader.FindViewById<ImageView>(Resource.Id.brariTraButtonHintOval);
            // At startup a disallowed pay button is Invisible and keeps its layout space, while
            // UpdateBrariTraButtonVisibility uses Gone, which removes the space.
            BrariTraButton.Visibility = ShouldShowBrariTraButton ? ViewStates.Visible : ViewStates.Invisible;
            BrariTraButton.Click += (object sender, EventArgs e) => _brariTraButtonClick?.Invoke();
            BrariTraButton.ContentDescription = _translationProvider.Translate("Braritra");
        }

        private void InitCogButton()
        {
            CogButton = _toolbarHeader.FindViewById<ImageButton>(Resource.Id.cogButton);
            CogButton.ContentDescription = _translationProvider.Translate("Settings");
            CogButton.SetImageResource(Resource.Drawable.cog);
            CogButton.SetScaleType(ImageView.ScaleType.Center);
            CogButton.Click += (object sender, EventArgs e) => _cogButtonClick?.Invoke();

            UpdateCogVisibility(true);
        }

        /// <summary>
        /// With fixed scrolling the app bar collapses and scrolls away until collapsed; otherwise
        /// EnterAlways brings the toolbar back as soon as the content scrolls the other way. Both
        /// modes snap, so the toolbar never rests half shown.
        /// </summary>
        public void ToggleToolbarScrolling(bool isFixedScrolling)
        {
            AppBarLayout.LayoutParams toolBarLayoutParams = (AppBarLayout.LayoutParams)Toolbar.LayoutParameters;

            if (isFixedScrolling)
            {
                _appbarLayout.SetExpanded(false);
                toolBarLayoutParams.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagScroll
                    | AppBarLayout.LayoutParams.ScrollFlagSnap
                    | AppBarLayout.LayoutParams.ScrollFlagExitUntilCollapsed;
                return;
            }

            // The flags are written straight onto the existing layout params object that was read
            // from the toolbar above.
            toolBarLayoutParams.ScrollFlags = AppBarLayout.LayoutParams.ScrollFlagScroll
                | AppBarLayout.LayoutParams.ScrollFlagSnap
                | AppBarLayout.LayoutParams.ScrollFlagEnterAlways;
        }

        public void ResetToolbarPosition()
        {
            _appbarLayout.SetExpanded(true);
        }

        /// <summary>
        /// A non-empty tint colour from the app config, parsed as hex, takes priority over the
        /// style's foreground colour; a null session or config falls back to the style.
        /// </summary>
        private void SetLogoImageViewTint(AppHeaderViewStyle appHeaderViewStyle)
        {
            if (!string.IsNullOrEmpty(_clientSession?.AppConfig?.MainLogoTintColour))
            {
                _logoImageView.SetColorFilter(Xamarin.Forms.Color.FromHex(_clientSession.AppConfig.MainLogoTintColour).ToAndroid());
            }
            else
            {
                _logoImageView.SetColorFilter(appHeaderViewStyle.HeaderForegroundColour.ToAndroid());
            }
        }

        /// <summary>
        /// Shows the pay button only when the caller allows it and ShouldShowBrariTraButton holds;
        /// in every other case it becomes Gone.
        /// </summary>
        public void UpdateBrariTraButtonVisibility(bool isVisible = true)
        {
            if (ShouldShowBrariTraButton && isVisible)
            {
                BrariTraButton.Visibility = ViewStates.Visible;

                if (_clientSession.IsLoggedIn)
                {
                    var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
                    var toolTipBlobKey = prefs.GetBoolean("ToolTipBlobKey", false);
                }
            }
            else
            {
                BrariTraButton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Shows the bell only if the caller allows it, the app inbox feature is active, and the
        /// session has a non-blank notification email address. In both branches an unawaited fetch
        /// then updates the badge, and FireAndForget handles the task's outcome.
        /// </summary>
        public void UpdateBellButtonVisibility(bool isVisible, bool forceRefresh = false)
        {
            var willShowBellButton = isVisible
                && _featureService.IsFeatureActive("appinbox")
                && !string.IsNullOrWhiteSpace(_clientSession.NotificationEmailAddress);

            // The badge is first set from its current text, so a previously fetched count shows
            // straight away; the asynchronous refresh then corrects it.
            _bellBadgeTextView.Visibility = string.IsNullOrWhiteSpace(_bellBadgeTextView.Text) || !_featureService.IsFeatureActive("appinboxiconindicator")
                ? ViewStates.Gone
                : ViewStates.Visible;

            if (willShowBellButton)
            {
                _bellButton.Visibility = ViewStates.Visible;
                ToggleNotificationsIcon(true, forceRefresh).FireAndForget(null, nameof(UpdateBellButtonVisibility));
                return;
            }

            // Hiding still starts a fetch, passing false, so the badge ends up Gone whatever the
            // unread count is.
            _bellButton.Visibility = ViewStates.Gone;
            _bellBadgeTextView.Visibility = ViewStates.Gone;
            ToggleNotificationsIcon(false, forceRefresh).FireAndForget(null, nameof(UpdateBellButtonVisibility));
        }

        public void UpdateOrderTrackingVisibility(bool isVisible)
        {
            // Enabled tracks visibility, which is what turns the button back on after a click has
            // disabled it.
            var willShowTrackOrders = isVisible && _featureService.IsFeatureActive("OrderTracking");

            TrackOrdersButton.Enabled = willShowTrackOrders;
            TrackOrdersButton.Visibility = willShowTrackOrders ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Cog and home-as-up are kept opposite, so showing the cog hides the up arrow and hiding
        /// the cog shows it.
        /// </summary>
        public void UpdateCogVisibility(bool isVisible)
        {
            CogButton.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;

            UpdateDisplayHomeVisibility(!isVisible);
        }

        /// <summary>
        /// The flag is stored before the action bar is updated so that later centring calls pad for
        /// the arrow that is actually shown.
        /// </summary>
        public void UpdateDisplayHomeVisibility(bool isVisible)
        {
            _isDisplayHomeEnabled = isVisible;
            _activity.SupportActionBar.SetDisplayHomeAsUpEnabled(isVisible);
        }

        /// <summary>
        /// Set the Toolbar title
        /// </summary>
        /// <param name="disableActions"> Set param to true to hide the BrariTra button on the toolbar </param>
        public void SetToolbarTitle(string title, bool disableActions)
        {
            // Only the pay button is hidden here; the other buttons keep their current state.
            if (disableActions)
                BrariTraButton.Visibility = ViewStates.Gone;

            AddToolbarTitleText(title);
        }

        /// <summary>
        /// Set the Toolbar title when the EnhancedPLP feature is on
        /// </summary>
        /// <param name="disableActions"> Set param to true to hide the BrariTra, track, cog, bell buttons on the toolbar </param>
        public void SetPlpTitle(string title, bool disableActions)
        {
            // With EnhancedPLP off this method does nothing at all, so neither the title nor the
            // buttons change.
            if (_featureService.IsFeatureActive("EnhancedPLP"))
            {
                if (disableActions)
                {
                    BrariTraButton.Visibility = ViewStates.Gone;
                    TrackOrdersButton.Visibility = ViewStates.Gone;
                    CogButton.Visibility = ViewStates.Gone;
                    _bellButton.Visibility = ViewStates.Gone;
                }
                
                AddToolbarTitleText(title);
                CenterToolbarTitleText(false);
            }
        }

        /// <summary>
        /// Adds Toolbar title text and hides the logo and seasons logo
        /// </summary>
        public void AddToolbarTitleText(string title)
        {
            // The work is posted to the UI thread, so this method can be called from any thread;
            // when it is already on the UI thread, Android runs it immediately.
            _activity.RunOnUiThread(() =>
            {
                ToolbarTitleText.Visibility = ViewStates.Visible;
                ToolbarTitleText.Text = _translationProvider.Translate(title);
                _logoImageView.Visibility = ViewStates.Gone;
                _departmentLogo.Visibility = ViewStates.Gone;

                _labelStyleApplicator.ApplyStyle(ToolbarTitleText, "NMLTitleLabel");

                // The translated text is what gets compared, so centring happens only when the
                // translation of the title equals "Favourites".
                if (ToolbarTitleText.Text == "Favourites")
                    CenterToolbarTitleText(false);
            });
        }

        /// <summary>
        /// Removes the Toolbar title text and shows the logo again
        /// </summary>
        public void RemoveToolbarTitleText()
        {
            ToolbarTitleText.Text = string.Empty;
            ToolbarTitleText.Visibility = ViewStates.Gone;
            _logoImageView.Visibility = ViewStates.Visible;

            // Gravity is compared exactly, so padding and gravity are reset only when a centring
            // method has set them to Center.
            if (ToolbarTitleText.Gravity == GravityFlags.Center) ResetTitleTextLayout();

            // Restoring the buttons goes back through the Update methods, so feature and session
            // rules apply again and home-as-up is turned off by UpdateCogVisibility(true).
            UpdateCogVisibility(true);
            UpdateBellButtonVisibility(true, false);
            UpdateOrderTrackingVisibility(true);
            UpdateBrariTraButtonVisibility(true);
        }

        public void RemoveDepartmentLogo()
        {
            _departmentLogo.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// When fromNewMenuLayout is true both paddings stay 0. Otherwise, for left-to-right text
        /// at an assumed density of 2 with home-as-up on, startPadding is 120 px and endPadding is
        /// 0, giving left 0 and right 120; with home-as-up off both are 120.
        /// </summary>
        public void CenterToolbarTitleText(bool fromNewMenuLayout = false)
        {
            ToolbarTitleText.Gravity = GravityFlags.Center;
            int startPadding = 0;
            int endPadding = 0;

            if (!fromNewMenuLayout)
            {
                if (_clientSession.Country.SelectedLanguage.IsRightToLeft)
                {
                    endPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);

                    if (_isDisplayHomeEnabled == false)
                        startPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);
                }
                else
                {
                    startPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);

                    if (_isDisplayHomeEnabled == false)
                        endPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);
                }
            }

            // endPadding is passed as the left padding and startPadding as the right padding, the
            // same argument order that CenterLogo uses.
            ToolbarTitleText.SetPadding(endPadding, 0, startPadding, 0);
        }

        private void ResetTitleTextLayout()
        {
            ToolbarTitleText.SetPadding(0, 0, 0, 0);
            ToolbarTitleText.Gravity = GravityFlags.Start;
        }

        /// <summary>
        /// Builds the tooltip overlay from tooltip_bubble, then positions the bubble below the
        /// action bar and its pointer under the pay button. It needs BrariTraButton laid out on
        /// screen, because its location is measured here.
        /// </summary>
        private void InitBrariTraToolTip()
        {
            int screenWidth = 0;

            TypedValue tv = new TypedValue();

            // The hint oval is filled white only when its background is a GradientDrawable; any
            // other background is left as it is.
            if (_brariTraButtonHintOval.Background is GradientDrawable gradient)
            {
                gradient.SetColor((int)Color.White);
                _brariTraButtonHintOval.Background = gradient;
            }

            _brariTraToolTipConstraintLayout = LayoutInflater.From(_context).Inflate(Resource.Layout.tooltip_bubble, null) as ConstraintLayout;
            var roundedBg = _brariTraToolTipConstraintLayout.FindViewById<ImageView>(Resource.Id.rounded_bg);
            roundedBg.SetRoundedCornerBackground(6f, Color.White);
            var tooltipHeader = _brariTraToolTipConstraintLayout.FindViewById<TextView>(Resource.Id.tooltip_message_header);
            var tooltipMessage = _brariTraToolTipConstraintLayout.FindViewById<TextView>(Resource.Id.tooltip_message);
            tooltipHeader.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            tooltipMessage.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);

            // screenWidth actually receives the theme's action bar height in pixels, which becomes
            // the bubble's top offset; when the attribute cannot be resolved it falls back to 55
            // dp.
            if(_context.Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, tv, true))
            {
                var actionBarSize = TypedValue.ComplexToDimensionPixelSize(tv.Data, _context.Resources.DisplayMetrics);
                screenWidth = actionBarSize;
            }
            else
            {
                screenWidth = _pixelDipConverter.GetPixelFromDips(55);
            }

            int[] outputLocationOnScreen = new int[2];
            BrariTraButton.GetLocationOnScreen(outputLocationOnScreen);
            var display = _activity.WindowManager.DefaultDisplay;
            Point size = new Point();
            display.GetSize(size);
            // Gives the pointer's right margin as display width, minus the button's left x, minus
            // half the button width, minus 32 dp. For example, with width 1080, x 900, a button
            // width of 90 and a density of 2: 1080 − 900 − 45 − 64 = 71 px.
            var orangeTipMarginRight = size.X - outputLocationOnScreen[0] - (BrariTraButton?.Width ?? _pixelDipConverter.GetPixelFromDips(45)) / 2 - _pixelDipConverter.GetPixelFromDips(32);

            ConstraintSet constraintSet = new ConstraintSet();
            constraintSet.Clone(_brariTraToolTipConstraintLayout);
            constraintSet.Connect(Resource.Id.tooltip_bubble, (int)ConstraintSet.Top, Resource.Id.tooltip_root, (int)ConstraintSet.Top, screenWidth);
            constraintSet.Connect(Resource.Id.triangle_up_orange, (int)ConstraintSet.Right, Resource.Id.tooltip_root, (int)ConstraintSet.Right, orangeTipMarginRight);
            constraintSet.ApplyTo(_brariTraToolTipConstraintLayout);

            var tooltipParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // The overlay fills the container from the activity layout; the same container removes
            // it again at the end of HideBrariTraToolTip.
            _brariTraToolTipContainer.AddView(_brariTraToolTipConstraintLayout, tooltipParams);
        }

        /// <summary>
        /// Records in shared preferences that the tooltip has been shown, expands the app bar
        /// without animation so the button is in view, then fades the tooltip in.
        /// </summary>
        public void ShowBrariTraToolTip()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            var prefsEditor = prefs.Edit();
            prefsEditor.PutBoolean("ToolTipBlobKey", true);
            prefsEditor.Apply();

            _appbarLayout.SetExpanded(true, false);

            // The button's drawable must be a TransitionDrawable or this cast throws; its 500 ms
            // transition runs alongside the fade.
            TransitionDrawable transitionDrawableOutline = (TransitionDrawable)BrariTraButton.Drawable;

            transitionDrawableOutline.CrossFadeEnabled = true;

            // Built only once. HideBrariTraToolTip sets the field to null, so the next show builds
            // it again.
            if (_brariTraToolTipConstraintLayout == null)
                InitBrariTraToolTip();

            // Over 500 ms both the tooltip and the hint oval fade from alpha 0 to 1 together.
            ValueAnimator animator = ValueAnimator.OfFloat(0f, 1f);
            animator.SetDuration(500);
            animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
            {
                float animatedValue = (float)e.Animation.AnimatedValue;
                _brariTraToolTipConstraintLayout.Alpha = animatedValue;
                _brariTraButtonHintOval.Alpha = animatedValue;
            };
            animator.AnimationStart += (object sender, EventArgs e) =>
            {
                transitionDrawableOutline.StartTransition(500);
            };
            animator.AnimationEnd += (object sender, EventArgs e) =>
            {
                // The click listener is attached only once the fade-in ends, so taps during the
                // animation do not start a hide.
                _brariTraToolTipConstraintLayout?.SetOnClickListener(this);
            };
            animator.Start();
        }

        /// <summary>
        /// Reverses the button transition and fades the tooltip out; if no tooltip exists, it only
        /// sets CrossFadeEnabled on the button drawable.
        /// </summary>
        public void HideBrariTraToolTip()
        {
            TransitionDrawable transitionDrawableOutline = (TransitionDrawable)BrariTraButton.Drawable;

            transitionDrawableOutline.CrossFadeEnabled = true;

            if (_brariTraToolTipConstraintLayout != null)
            {
                ValueAnimator animator = ValueAnimator.OfFloat(1f, 0f);
                animator.SetDuration(500);
                animator.AnimationStart += (object sender, EventArgs e) =>
                {
                    transitionDrawableOutline.ReverseTransition(500);
                };
                animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
                {
                    float animatedValue = (float)e.Animation.AnimatedValue;
                    _brariTraToolTipConstraintLayout.Alpha = animatedValue;
                    _brariTraButtonHintOval.Alpha = animatedValue;
                };
                // Cleanup waits for the fade-out to end: the listener is detached and the view
                // removed and disposed, then the field is cleared so the next show rebuilds the
                // tooltip.
                animator.AnimationEnd += (object sender, EventArgs e) =>
                {
                    _brariTraToolTipConstraintLayout?.SetOnClickListener(null);
                    _brariTraToolTipContainer.RemoveView(_brariTraToolTipConstraintLayout);
                    _brariTraToolTipConstraintLayout?.Dispose();
                    _brariTraToolTipConstraintLayout = null;
                };
                animator.Start();
            }
        }

        /// <summary>
        /// Hiding uses Invisible, so the spinner keeps its space in the header and the layout does
        /// not shift.
        /// </summary>
        public void ShowLoadingIndicator(bool visible)
        {
            if (_loadingSpinnerView != null)
            {
                if (visible)
                {
                    _loadingSpinnerView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _loadingSpinnerView.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// Only a tap on the tooltip root, registered after the fade-in, is handled; any other view
        /// id is ignored.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.tooltip_root)
            {
                HideBrariTraToolTip();
            }
        }

        /// <summary>
        /// Passes straight through to the activity; afterwards SupportActionBar and
        /// UpdateDisplayHomeVisibility act on the new toolbar.
        /// </summary>
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => _activity.SetSupportActionBar(toolbar);

        public void UpdateToolbarVisibility(bool isVisible)
        {
            // Gone removes the toolbar from layout entirely, rather than leaving an empty gap.
            Toolbar.Visibility = isVisible == true ? ViewStates.Visible : ViewStates.Gone;
        }

        public void AddSeasonsLogo(string departmentName)
        {
            // RemoveIcons hides every button and, through UpdateCogVisibility(false), turns
            // home-as-up on, so CenterLogo below reads _isDisplayHomeEnabled as true.
            RemoveIcons();

            _logoImageView.Visibility = ViewStates.Gone;
            ToolbarTitleText.Visibility = ViewStates.Gone;

            _departmentLogo.SetImageResource(Resource.Drawable.logo_seasons);

            if (_departmentLogo != null)
            {
                SetDepartmentLogoProperties();
                CenterLogo();
            }
            else
            {
                AddToolbarTitleText(departmentName);
            }
        }

        /// <summary>
        /// Sizes the department logo from the seasons style, converting dips to pixels, and makes
        /// it visible.
        /// </summary>
        private void SetDepartmentLogoProperties()
        {
            _departmentLogo.LayoutParameters.Width = _pixelDipConverter.GetPixelFromDips((float)_seasonsLogoStyle.HeaderLogoSizeInDips.Width);
            _departmentLogo.LayoutParameters.Height = _pixelDipConverter.GetPixelFromDips((float)_seasonsLogoStyle.HeaderLogoSizeInDips.Height);
            _departmentLogo.ContentDescription = _translationProvider.Translate("Seasons Logo");
            _departmentLogo.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Pins the department logo to all four parent edges so it centres in the full header, then
        /// pads it for direction and home-as-up. For example, after AddSeasonsLogo with
        /// left-to-right text at density 2, padding is left 0 and right 120 px.
        /// </summary>
        private void CenterLogo()
        {
            ConstraintLayout constraintLayout = _toolbarHeader as ConstraintLayout;
            ConstraintSet constraintSet = new ConstraintSet();

            constraintSet.Clone(constraintLayout);
            constraintSet.RemoveFromHorizontalChain(Resource.Id.departmentLogo);
            constraintSet.RemoveFromVerticalChain(Resource.Id.departmentLogo);

            constraintSet.Connect(Resource.Id.departmentLogo, (int)ConstraintSet.Left, ConstraintSet.ParentId, (int)ConstraintSet.Left);
            constraintSet.Connect(Resource.Id.departmentLogo, (int)ConstraintSet.Right, ConstraintSet.ParentId, (int)ConstraintSet.Right);
            constraintSet.Connect(Resource.Id.departmentLogo, (int)ConstraintSet.Top, ConstraintSet.ParentId, (int)ConstraintSet.Top);
            constraintSet.Connect(Resource.Id.departmentLogo, (int)ConstraintSet.Bottom, ConstraintSet.ParentId, (int)ConstraintSet.Bottom);

            constraintSet.ApplyTo(constraintLayout);

            int startPadding = 0;
            int endPadding = 0;
            
            // A null Country counts as left-to-right.
            if(_clientSession.Country?.SelectedLanguage.IsRightToLeft ?? false)
            {
                endPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);

                if (_isDisplayHomeEnabled == false)
                    startPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);
            }
            else
            {
                startPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);

                if (_isDisplayHomeEnabled == false)
                    endPadding = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);
            }


            _departmentLogo.SetPadding(endPadding, 0, startPadding, 0);
            // FitCenter scales the image to fit inside the padded area while keeping its aspect
            // ratio.
            _departmentLogo.SetScaleType(ImageView.ScaleType.FitCenter);
        }

        /// <summary>
        /// Each button is hidden through its Update method, so the flags stay consistent, and
        /// hiding the bell still starts a badge refresh.
        /// </summary>
        private void RemoveIcons()
        {
            UpdateCogVisibility(false);
            UpdateBellButtonVisibility(false, false);
            UpdateOrderTrackingVisibility(false);
            UpdateBrariTraButtonVisibility(false);
        }
    }
}
