/*
 * Shows one native ad as a single image inside a ConstraintLayout hosted by this FrameLayout. The
 * four public constructors build the view tree; LoadAdvert then asks the ad service for a request,
 * attaches success and failure callbacks and executes it. On success the ad's drawable is shown,
 * an impression is recorded, analytics is told and Rendered fires; on failure analytics is told
 * and Failed fires. Taps on the image pass to the stored ad, analytics and Clicked, and disposal
 * detaches the request callbacks.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.GoogleAds;

namespace AlmeTix.Android.GoogleAds
{
    public class GoogleAdNativeView : FrameLayout, IGoogleAdNativeView, View.IOnClickListener
    {
        /// <summary>
        /// Horizontal image padding in dips, converted to pixels for each side in InitView.
        /// </summary>
        private const int PaddingHorizontal = 7;

        private ConstraintLayout _constraintLayout;
        private ImageView _imageView;

        /// <summary>
        /// Set by both the success and failure callbacks; it stays null until one of them receives
        /// a GoogleAd, so clicks before then do nothing.
        /// </summary>
        private GoogleAd? _googleAd;

        /// <summary>
        /// Kept so Dispose can detach its callbacks; each LoadAdvert call replaces it.
        /// </summary>
        private IGoogleAdRequest? _googleAdRequest;
        public event EventHandler? Rendered;
        public event EventHandler? Failed;
        public event EventHandler? Clicked;

        /// <summary>
        /// Falls back to Bottom while no ad has been received.
        /// </summary>
        public Shared.Enumerations.GoogleAdPosition Position => _googleAd?.Position ?? Shared.Enumerations.GoogleAdPosition.Bottom;
        public string? DeepLink => _googleAd?.DeepLinkUrl;
        public string? AdUnitId => _googleAd?.AdUnitId;
        /// <summary>
        /// Local time of the last successful render; it keeps the default DateTime until one
        /// happens.
        /// </summary>
        public DateTime RenderedDateTime { get; private set; }

        /// <summary>
        /// Resolved from the shared container during field initialization, so these services must
        /// be registered before any instance is created, since GetRequiredService throws otherwise.
        /// </summary>
        private readonly IGoogleAdService _googleAdService = Ioc.Default.GetRequiredService<IGoogleAdService>();
        private readonly IGoogleAdAnalytics _googleAdAnalytics = Ioc.Default.GetRequiredService<IGoogleAdAnalytics>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();

        /// <summary>
        /// Used when the runtime wraps an existing Java object; it skips InitView, so the container
        /// and image are not built on this path.
        /// </summary>
        protected GoogleAdNativeView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public GoogleAdNativeView(Context context)
            : base(context)
        {
            InitView(context);
        }

        public GoogleAdNativeView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            InitView(context);
        }

        public GoogleAdNativeView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            InitView(context);
        }

        public GoogleAdNativeView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitView(context);
        }

        public void LoadAdvert(string adUnitId, Dictionary<string, string>? customTargets = null)
        {
            // If CreateRequest returns null, nothing is executed and no event ever fires.
            _googleAdRequest = _googleAdService.CreateRequest(adUnitId, null, customTargets);
            if (_googleAdRequest != null)
            {
                // Callbacks are attached before Execute so that a result delivered during Execute
                // still reaches this view.
                _googleAdRequest.RequestSucceeded = RequestSucceeded;
                _googleAdRequest.RequestFailed = RequestFailed;
                _googleAdRequest.Execute();
            }
        }

        public void OnClick(View v)
        {
            AdvertClicked();
        }

        private void InitView(Context context)
        {
            // The tap listener is on the image, not on this container.
            _constraintLayout = new ConstraintLayout(context)
            {
                Id = View.GenerateViewId(),
                LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                Clickable = true
            };
            AddView(_constraintLayout);

            _imageView = new ImageView(context)
            {
                Id = View.GenerateViewId(),
                LayoutParameters = new ConstraintLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            };

            // FitCenter with adjusted bounds lets the image height follow the drawable's aspect
            // ratio across the full width, minus the 7 dip padding on each side.
            _imageView.SetScaleType(ImageView.ScaleType.FitCenter);
            _imageView.SetAdjustViewBounds(true);
            _imageView.SetPadding(_pixelDipConverter.GetPixelFromDips(PaddingHorizontal), 0, _pixelDipConverter.GetPixelFromDips(PaddingHorizontal), 0);
            _imageView.SetOnClickListener(this);
            _constraintLayout.AddView(_imageView);

            // Clone copies the container's current constraints first; the image is then pinned to
            // its start, end and top.
            var set = new ConstraintSet();
            set.Clone(_constraintLayout);
            set.Connect(_imageView.Id, ConstraintSet.Start, _constraintLayout.Id, ConstraintSet.Start);
            set.Connect(_imageView.Id, ConstraintSet.End, _constraintLayout.Id, ConstraintSet.End);
            set.Connect(_imageView.Id, ConstraintSet.Top, _constraintLayout.Id, ConstraintSet.Top);
            set.ApplyTo(_constraintLayout);
        }

        private void RequestSucceeded(IGoogleAd googleAd)
        {
            // Results that are not the Android GoogleAd type are ignored: no image, impression,
            // analytics or event.
            if (googleAd is not GoogleAd nativeAd)
            {
                return;
            }

            _googleAd = nativeAd;

            var drawable = _googleAd.GetImage();
            // The null check matters only when the JNI constructor skipped InitView.
            _imageView?.SetImageDrawable(drawable);

            _googleAd.RecordImpression();
            _googleAdAnalytics.TrackAdLoaded(_googleAd);
            RenderedDateTime = DateTime.Now;
            this.Rendered?.Invoke(this, EventArgs.Empty);
        }

        private void RequestFailed(IGoogleAd? googleAd)
        {
            if (googleAd is not GoogleAd nativeAd)
            {
                return;
            }

            // The failed ad is still stored, so analytics can report it and later taps still reach
            // PerformClick.
            _googleAd = nativeAd;
            _googleAdAnalytics.TrackAdLoadFailed(_googleAd);
            this.Failed?.Invoke(this, EventArgs.Empty);
        }

        private void AdvertClicked()
        {
            if (_googleAd == null)
            {
                return;
            }

            _googleAd.PerformClick();
            _googleAdAnalytics.TrackAdClicked(_googleAd);
            this.Clicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Clearing the callbacks keeps a request that finishes after disposal from touching
            // this view.
            if (_googleAdRequest != null)
            {
                _googleAdRequest.RequestSucceeded = null;
                _googleAdRequest.RequestFailed = null;
            }
        }
    }
}
