/*
 * Shows a collapsible "For You" ad tray on the homepage once two separate signals have both
 * arrived: a native Google ad has rendered, and the host has called HomepageLoaded. OnCreateView
 * reads the ad unit ID from the app config and starts the ad load. The Rendered handler puts the
 * ad in the frame, reveals the tray holder and sets one flag, and HomepageLoaded sets the other.
 * Whichever signal comes second triggers ShowTrayIfReadyAsync, which expands the tray after a
 * one-second pause. Closing the tray collapses it, raises TrayDismissed and tells the view model,
 * and ad clicks become a category navigation message.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using TinyMessenger;
using AlmeTix.Android.GoogleAds;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Views;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.GoogleAds;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.ViewModels;

namespace Next.Droid.Fragments
{
    public class AdTrayFragment : BaseTPFragment<AdTrayViewModel>, View.IOnClickListener
    {
        readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetService<IAndroidLabelStyleApplicator>();

        ViewGroup _trayHolder;
        TextView _trayHeader;
        ImageButton _closeButton;
        LinearLayout _trayLayout;
        FrameLayout _adFrame;
        /// <summary>
        /// Set by AdLoaded. Expansion needs both this flag and _isHomepageLoaded.
        /// </summary>
        bool _isAdLoaded;
        bool _isHomepageLoaded;
        /// <summary>
        /// Guards ShowTray so that repeated ready signals expand the tray only once.
        /// </summary>
        bool _isExpanded;
        GoogleAdNativeView _nativeTrayAd;

        string _adUnitID;

        public event EventHandler TrayDismissed;

        protected override int LayoutResource => Resource.Layout.ad_tray_fragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The value is empty when the session has no app config or no unit ID for this slot.
            // LoadAd then creates no ad, _isAdLoaded stays false and the tray never expands.
            _adUnitID = Ioc.Default.GetRequiredService<IClientSession>()?.AppConfig?.GetGoogleAdUnitID("HomepageAdTray") ?? string.Empty;
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _trayHeader = view.FindViewById<TextView>(Resource.Id.tray_header);
            _closeButton = view.FindViewById<ImageButton>(Resource.Id.close_tray_button);
            _trayLayout = view.FindViewById<LinearLayout>(Resource.Id.adtrayfragment_trayview);
            _adFrame = view.FindViewById<FrameLayout>(Resource.Id.adFrame);
            LoadAd();
            // The container is kept so that AdLoaded can make the whole tray holder visible once
            // there is an ad to show.
            _trayHolder = container;
            _trayHeader.Text = _translationProvider.Translate("For You");
            _labelStyleApplicator.ApplyStyle(_trayHeader, "HomepageAdTrayHeaderLabel");
            // Both views send clicks to OnClick, but only the close button's ID is acted on, so
            // taps on the tray body are consumed with no action.
            _trayLayout.SetOnClickListener(this);
            _closeButton.SetOnClickListener(this);

            return view;
        }

        public void ShowTray()
        {
            if (!_isExpanded)
            {
                ExpandAnimation.Expand(_trayLayout);
                _isExpanded = true;
            }
        }

        void HideTray()
        {
            CollapseAnimation.Collapse(_trayLayout);
            // _isExpanded is not cleared here, so a later ShowTray call does not expand the tray
            // again.
            TrayDismissed?.Invoke(this, EventArgs.Empty);
            ViewModel.TrayClosed();
        }

        public void OnClick(View view)
        {
            if (view.Id == _closeButton.Id)
            {
                HideTray();
            }
        }

        void LoadAd()
        {
            if (!string.IsNullOrEmpty(_adUnitID))
            {
                _nativeTrayAd = new GoogleAdNativeView(Context);
                // The view model gets the same ad view instance that AdLoaded later adds to
                // _adFrame.
                ViewModel.NativeTrayAd = _nativeTrayAd;
                _nativeTrayAd.Rendered += AdLoaded;
                _nativeTrayAd.Clicked += AdClicked;
                _nativeTrayAd.LoadAdvert(_adUnitID);
            }
        }

        void AdLoaded(object sender, EventArgs e)
        {
            // Unsubscribing on the first render means the view is added to the frame only once.
            _nativeTrayAd.Rendered -= AdLoaded;
            _adFrame.AddView(_nativeTrayAd);
            _trayHolder.Visibility = ViewStates.Visible;
            ConstraintLayout.LayoutParams layoutParams = _adFrame.LayoutParameters as ConstraintLayout.LayoutParams;
            // Caps the frame width at the shorter side of the screen. For example, a 1080×2340
            // display gives 1080 in either orientation, so the ad does not stretch across a
            // landscape screen.
            layoutParams.MatchConstraintMaxWidth = Math.Min(Context.Resources.DisplayMetrics.WidthPixels, Context.Resources.DisplayMetrics.HeightPixels);
            _adFrame.LayoutParameters = layoutParams;
            _isAdLoaded = true;
            ShowTrayIfReadyAsync().FireAndForget();
        }

        private void AdClicked(object sender, EventArgs e)
        {
            // Turns the ad's deep link into a CMS category URL and publishes it as a category
            // selection that came from advertising. The publish is not awaited.
            _messengerHub.PublishAsync(
                new CategorySelectedMessage(_cmsUrlProvider.GetCMSCategoryUrl(_nativeTrayAd.DeepLink, SearchType.Category, true),
                    SearchType.Advertising, false));
        }

        public void HomepageLoaded()
        {
            _isHomepageLoaded = true;
            ShowTrayIfReadyAsync().FireAndForget();
        }

        private async Task ShowTrayIfReadyAsync()
        {
            // Runs only when both flags are set, so the later of the two signals is the one that
            // gets past this check.
            if (_isHomepageLoaded && _isAdLoaded)
            {
                // The one-second pause delays the expansion. The await has no ConfigureAwait, so
                // when this starts on the UI thread, ShowTray also runs there.
                await Task.Delay(1000);
                ShowTray();
            }
        }
    }
}
