/*
 * Shows a single image banner whose content comes from BannerContent, loaded with Glide, and hands
 * taps on it to IMonetateService. A tap parses BannerContent.MessageType into a
 * MonetateBannerAction before calling the service. A logging timer starts in OnCreate and stops in
 * OnResume, timing the span from creation to the first resume. Taps that come within 1000 ms of
 * the last accepted one are ignored. On the homepage, the banner's size is reset after the image
 * loads.
 */
using System;
using AlmeTix.Android.Helpers;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Models.Monetate;
using ConstraintLayout = AndroidX.ConstraintLayout.Widget.ConstraintLayout;

namespace Next.Droid.Fragments.Monetate
{
    public class MonetateBannerFragment : BaseFragment, View.IOnClickListener
    {
        private ImageView _bannerImageView;
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IMonetateService _monetateService = Ioc.Default.GetRequiredService<IMonetateService>();
        /// <summary>
        /// Milliseconds from SystemClock.ElapsedRealtime; it starts at 0, so the first tap always
        /// passes.
        /// </summary>
        private long _lastClickTime;
        private readonly bool _isHomepage;
        /// <summary>
        /// LoadData reads this from OnCreateView, so it must be set before the view is created;
        /// when it is null, an empty URL is requested.
        /// </summary>
        public MonetateBannerContentData BannerContent { get; set; }

        protected override int LayoutResource => Resource.Layout.fragment_monetate_banner;

        public MonetateBannerFragment(bool isHomepage = false)
        {
            _isHomepage = isHomepage;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            _loggingProvider.StartTimerAction("Timer.ShoppingBag.Banner.FullyLoaded");
            
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _bannerImageView = view.FindViewById<ImageView>(Resource.Id.image_monetate_banner);

            LoadData();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            _loggingProvider.StopTimerAction("Timer.ShoppingBag.Banner.FullyLoaded");
        }

        public void OnClick(View v)
        {
            // Message types that do not parse into a MonetateBannerAction make the tap do nothing.
            if (BannerContent is not null
                && Enum.TryParse(BannerContent.MessageType, out MonetateBannerAction actionType))
            {
                BannerAction(actionType, BannerContent.Variable);
            }
        }

        public void LoadData()
        {
            Activity?.RunOnUiThread(() =>
            {
                GenericGlideRequestListener imageListener = new GenericGlideRequestListener{SuccesAction = () =>
                {
                    if(_isHomepage)
                        AdjustBannerHeight();
                }};

                // Glide is tied to the current activity reported by Xamarin.Essentials, not to
                // this fragment.
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                    .Load(BannerContent?.ImageURL ?? "")
                    .Listener(imageListener)
                    .Into(_bannerImageView);

                // The click listener is attached only once LoadData runs on the UI thread.
                _bannerImageView.SetOnClickListener(this);

            });
        }

        public void BannerAction(MonetateBannerAction actionType, string variable)
        {
            // Example: with taps at 5000 ms and 5600 ms, the second is dropped (600 < 1000). A
            // third at 6100 ms passes, since a dropped tap does not move _lastClickTime.
            if (SystemClock.ElapsedRealtime() - _lastClickTime < 1000)
                return;

            _lastClickTime = SystemClock.ElapsedRealtime();

            // Drawers are closed only when the host is a StartPhoneActivity.
            Activity.RunOnUiThread(() => { (Activity as Activities.Start.StartPhoneActivity)?.drawerLayout?.CloseDrawers(); });

            _monetateService.ExecuteBannerAction(actionType, variable);

        }

        /// <summary>
        /// The width fills the parent and the height wraps the image. In landscape the height is
        /// set to ScreenHeightDp divided by 0.8 and truncated, so 400 gives 500.
        /// </summary>
        public void AdjustBannerHeight()
        {
            _bannerImageView.LayoutParameters = new ConstraintLayout.LayoutParams(ConstraintLayout.LayoutParams.MatchParent, ConstraintLayout.LayoutParams.WrapContent);

            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                _bannerImageView.LayoutParameters.Height = (int)(Resources.Configuration.ScreenHeightDp / 0.8);
            }
        }
    }
}
