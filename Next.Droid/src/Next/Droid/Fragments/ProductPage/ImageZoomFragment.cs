/*
 * Shows one product image full screen with pinch zoom, beside a vertical strip of thumbnails that
 * swaps the large image when one is picked. OnCreateView binds the views and wires the close
 * button, the thumbnail adapter and the up and down scroll buttons. It then loads the starting
 * image through Glide, and a PhotoViewAttacher is created on the UI thread only when that load
 * succeeds, so any code that runs before then must cope with the attacher being null. The
 * attacher's scale and tap events decide whether the thumbnails, title and close button are shown.
 * LandscapeChanges sizes the strip for the orientation and device mode, and OnStop and OnStart
 * drop and reload the image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Resource.Drawable;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Transition;
using ImageViews.Photo;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.ProductPage;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using Xamarin.Essentials;
using AMode = TelmeZo.Infrastructure.AppMode;

namespace Next.Droid.Fragments.ProductPage
{
    /// <summary>
    /// Implements the photo tap and scale listener interfaces so the attacher can call back into
    /// this instance.
    /// </summary>
    public class ImageZoomFragment : BaseFragment, IOnPhotoTapListener, IOnScaleChangedListener
    {
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        protected override int LayoutResource => Resource.Layout.fragment_image_zoom;

        private readonly List<string> _productShotURLs;
        private readonly List<string> _thumbnails;
        private readonly string _titleText;
        private readonly string _itemNumber = string.Empty;
        private readonly bool _isSBC;
        private readonly int _initialImagePosition;
        private readonly bool _isStyleWith;
        private ImageView _mainImageView;
        private PhotoViewAttacher _photoViewAttacher;
        private RecyclerView _recyclerView;
        private ImageButton _closeImageButton;
        private LinearLayout _recyclerviewHolder;
        private ImageButton _thumbnailImageButtonUp;
        private ImageButton _thumbnailImageButtonDown;
        private TextView _imageZoomTitleTextView;
        private RelativeLayout _imageZoomProductTitleContainerRelativeLayout;
        public ProductPageBaseFragment PreviousFragment { get; set; }
        /// <summary>
        /// Set in OnStop and cleared in OnStart, so the image is reloaded only after the fragment
        /// was stopped, not on its first start.
        /// </summary>
        bool _fromPause;

        public ClearanceItemInfoItem ClearanceItem { get; set; }
        public Action SuperZoomClosedCallback { get; set; }

        /// <summary>
        /// Receives 0 and the picked index each time an in-range thumbnail is chosen.
        /// </summary>
        public Action<int, int> ThumbnailItemSelectedCallback { get; set; }

        /// <summary>
        /// A thumbnail's position is used as an index into imageUrls, so the two lists are matched
        /// by index; imagePosition is both the first image loaded and the thumbnail preselected in
        /// the strip.
        /// </summary>
        public ImageZoomFragment(List<string> imageUrls, List<string> thumbnails, int imagePosition, string title, string itemNumber, Action superZoomCallback, Action<int, int> thumbnailItemSelectedCallback, bool isSBC = false)
        {
            _productShotURLs = imageUrls;
            _titleText = title;
            _initialImagePosition = imagePosition;
            _itemNumber = itemNumber;
            _thumbnails = thumbnails;
            _isSBC = isSBC;
            SuperZoomClosedCallback = superZoomCallback;
            ThumbnailItemSelectedCallback = thumbnailItemSelectedCallback;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            LandscapeChanges();
        }

        /// <summary>
        /// With exactly one image the thumbnail holder is hidden and nothing else changes.
        /// Otherwise the strip height in dp is 200 for a phone in landscape, 700 for other modes in
        /// landscape and 400 in portrait, then converted with the screen density; for example
        /// portrait at density 2.0 gives 800 px.
        /// </summary>
        public void LandscapeChanges()
        {
            if (_productShotURLs.Count == 1)
            {
                _recyclerviewHolder.Visibility = ViewStates.Gone;
                return;
            }

            var metrics = Resources.DisplayMetrics;
            var phone = DeviceDetail.Current.Client.AppMode == AMode.Phone;
            // Lifted comparison: if metrics is null the result is false, so the layout is treated
            // as portrait.
            var landscape = metrics?.WidthPixels > metrics?.HeightPixels;
            var height = landscape ? phone ? 200 : 700 : 400;

            // Skipped until the first successful load creates the attacher. Only a portrait SBC
            // view uses CenterInside; landscape or any non-SBC view uses FitCenter.
            _photoViewAttacher?.SetScaleType(landscape || !_isSBC ? ImageView.ScaleType.FitCenter : ImageView.ScaleType.CenterInside);
            var padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, Context.Resources?.DisplayMetrics);
            var recyclerviewHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, height, Context.Resources?.DisplayMetrics);

            _recyclerviewHolder.SetPadding(0, padding, 0, 0);
            // New layout params are set each time, so the strip always matches the parent's width
            // and takes the height chosen above.
            _recyclerView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, recyclerviewHeight);
        }

        public override void OnStart()
        {
            base.OnStart();
            // After a stop the drawable was cleared, so the image at the initial position is
            // loaded again; on a first start the root view is instead given accessibility focus.
            if (_fromPause)
            {
                _fromPause = false;
                InitMainImage();
            }
            else
            {
                View.ImportantForAccessibility = ImportantForAccessibility.Yes;
                View.PerformAccessibilityAction(global::Android.Views.Accessibility.Action.Focus, null);
            }
        }

        public override void OnStop()
        {
            base.OnStop();
            // Releases the shown image while the fragment is not visible; setting _fromPause here
            // makes OnStart reload it.
            _mainImageView.SetImageDrawable(null);
            _fromPause = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _mainImageView = view.FindViewById<ImageView>(Resource.Id.image_zoom_image);
            _imageZoomTitleTextView = view.FindViewById<TextView>(Resource.Id.image_zoom_product_title_text_view);
            _imageZoomTitleTextView.Text = _titleText;
            _imageZoomProductTitleContainerRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.image_zoom_product_title_container_relative_layout);
            _closeImageButton = view.FindViewById<ImageButton>(Resource.Id.image_zoom_close_image_button);
            // Gives the close button a 44 dp square size, converted to pixels.
            _closeImageButton.LayoutParameters.Width = _pixelDipConverter.GetPixelFromDips(44);
            _closeImageButton.LayoutParameters.Height = _pixelDipConverter.GetPixelFromDips(44);
            _closeImageButton.SetImageResource(Resource.Drawable.ic_close_10);
            _closeImageButton.SetBackgroundResource(Resource.Drawable.border_3);
            // The closed callback runs before any navigation check, so it fires even when the host
            // is not a StartBaseActivity. Without a PreviousFragment the activity's own back
            // handling is used; otherwise the superzoom flag is cleared and the back stack is
            // popped immediately.
            _closeImageButton.Click += (sender, e) =>
            {
                SuperZoomClosedCallback?.Invoke();

                if (Activity is not StartBaseActivity activity)
                {
                    return;
                }

                if (PreviousFragment == null)
                {
                    activity.OnBackPressed();

                    return;
                }

                activity.IsNavigatingToSuperzoom = false;
                activity.SupportFragmentManager.PopBackStackImmediate();
            };
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.image_zoom_thumbnails_recyclerview);
            _recyclerView.SetBackgroundColor(new Color(250, 250, 250, 96));
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
            _recyclerviewHolder = view.FindViewById<LinearLayout>(Resource.Id.productpage_imagezoom_recyclerview_holder);
            // The adapter is built from the thumbnail list, but the index it reports is used on
            // the full-size URL list in ZoomAdapter_OnItemClick.
            var adapter = new ImageZoomAdapter(_thumbnails, Activity)
            {
                SelectedItemIdx = _initialImagePosition,
                ItemSelectedCallback = ZoomAdapter_OnItemClick
            };
            _recyclerView.SetAdapter(adapter);
            _thumbnailImageButtonUp = view.FindViewById<ImageButton>(Resource.Id.image_zoom_thumbnail_imge_button_up);
            _thumbnailImageButtonUp.SetImageResource(Resource.Drawable.recyleview_navigation_up_arrow_icon);
            _thumbnailImageButtonUp.Click += ThumbnailRecyclerViewScrollUp;
            _thumbnailImageButtonDown = view.FindViewById<ImageButton>(Resource.Id.image_zoom_thumbnail_imge_button_down);
            _thumbnailImageButtonDown.SetImageResource(Resource.Drawable.recyleview_navigation_down_arrow_icon);
            _thumbnailImageButtonDown.Click += ThumbnailRecyclerViewScrollDown;
            InitMainImage();
            // Phones start with thumbnails, title and close button visible; other modes start with
            // them gone until a photo tap reveals them.
            if (DeviceDetail.Current.Client.AppMode == AMode.Phone)
            {
                ShowHideThumbnailsAndTitle(ViewStates.Visible);
            }
            else
            {
                ShowHideThumbnailsAndTitle(ViewStates.Gone);
            }

            SetupAccessibility();

            return view;
        }

        private void SetupAccessibility()
        {
            _closeImageButton.ContentDescription = "Close zoom".Translate();
            _thumbnailImageButtonUp.ContentDescription = "Image collection up".Translate();
            _thumbnailImageButtonDown.ContentDescription = "Image collection down".Translate();
        }

        /// <summary>
        /// Below 1x the controls are always shown. At 1x or more they are shown only if the strip
        /// or the close button is not already gone, so fully hidden controls stay hidden while
        /// zooming in: with both gone, a scale of 2.0 leaves them gone, while 0.8 shows them.
        /// </summary>
        void PhotoViewAttacher_ScaleChange(object sender, ScaleChangedEventArgs e)
        {
            if (_photoViewAttacher.Scale < 1f)
            {
                ShowHideThumbnailsAndTitle(ViewStates.Visible);
                return;
            }

            if (_recyclerView.Visibility.ToString() != "Gone" || _closeImageButton.Visibility.ToString() != "Gone")
            {
                ShowHideThumbnailsAndTitle(ViewStates.Visible);
            }
        }

        /// <summary>
        /// Listener form of the scale check with no scale test: fully hidden controls (strip and
        /// close button both gone) stay as they are, and otherwise they are shown.
        /// </summary>
        public void OnScaleChange(float p0, float p1, float p2)
        {
            if (_recyclerView.Visibility.ToString() == "Gone" && _closeImageButton.Visibility.ToString() == "Gone")
            {
                return;
            }

            ShowHideThumbnailsAndTitle(ViewStates.Visible);
        }

        /// <summary>
        /// Does nothing when the list is null; with an empty list it skips the load but still runs
        /// LandscapeChanges. Each successful load builds a new attacher for the image view with a
        /// 4x maximum zoom and registers this fragment for its tap and scale events.
        /// </summary>
        private void InitMainImage()
        {
            if (_productShotURLs is not null)
            {
                if (_productShotURLs.Count > 0)
                {
                    var requestListener = new GenericGlideRequestListener();

                    // The setup is posted to the UI thread because the attacher changes view
                    // state; if the fragment is detached, Activity is null and nothing runs.
                    requestListener.SuccesAction += () =>
                    {
                        Activity?.RunOnUiThread(() =>
                        {
                            _photoViewAttacher = new PhotoViewAttacher(_mainImageView);
                            _photoViewAttacher.MaximumScale = 4f;
                            _photoViewAttacher.SetOnScaleChangeListener(this);
                            _photoViewAttacher.SetOnPhotoTapListener(this);
                            _photoViewAttacher.ScaleChange += PhotoViewAttacher_ScaleChange;
                            _photoViewAttacher.Update();
                        });
                    };

                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                        .Load(_productShotURLs[_initialImagePosition])
                        .Listener(requestListener)
                        .Into(_mainImageView);
                }

                LandscapeChanges();
            }
        }

        /// <summary>
        /// Any tap on the photo shows the controls.
        /// </summary>
        public void OnPhotoTap(ImageView p0, float p1, float p2)
        {
            ShowHideThumbnailsAndTitle(ViewStates.Visible);
        }

        /// <summary>
        /// Applies one visibility state to the strip, its scroll buttons, the title container and
        /// the close button together.
        /// </summary>
        private void ShowHideThumbnailsAndTitle(ViewStates state)
        {
            _recyclerView.Visibility = state;
            _closeImageButton.Visibility = state;
            _imageZoomProductTitleContainerRelativeLayout.Visibility = state;
            _thumbnailImageButtonUp.Visibility = state;
            _thumbnailImageButtonDown.Visibility = state;

            if (_isStyleWith)
            {
                _imageZoomProductTitleContainerRelativeLayout.Visibility = ViewStates.Gone;
                _thumbnailImageButtonUp.Visibility = ViewStates.Gone;
                _thumbnailImageButtonDown.Visibility = ViewStates.Gone;
                _recyclerView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Ignores indexes outside the URL list. The old drawable is cleared first so the previous
        /// image is not shown while the new one loads. On success, any existing attacher is updated
        /// to fit the new drawable.
        /// </summary>
        private void ZoomAdapter_OnItemClick(int position)
        {
            if (position < 0 || position >= _productShotURLs.Count)
            {
                return;
            }

            _mainImageView.SetImageDrawable(null);
            ThumbnailItemSelectedCallback?.Invoke(0, position);

            var requestListener = new GenericGlideRequestListener();

            requestListener.SuccesAction += () =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    _photoViewAttacher?.Update();
                });
            };

            Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                .Load(_productShotURLs[position])
                .Listener(requestListener)
                .Into(_mainImageView);
        }

        /// <summary>
        /// Scrolls one item past the last fully visible thumbnail unless that is already the final
        /// index. When no item is fully visible the layout manager returns -1 (NO_POSITION), so the
        /// target becomes 0.
        /// </summary>
        private void ThumbnailRecyclerViewScrollDown(object sender, object e)
        {
            var lastVisible = ((LinearLayoutManager)_recyclerView.GetLayoutManager())
                .FindLastCompletelyVisibleItemPosition();
            if (_productShotURLs.Count - 1 != lastVisible)
            {
                _recyclerView.SmoothScrollToPosition(lastVisible + 1);
            }
        }

        /// <summary>
        /// Scrolls to the item just above the first fully visible one, unless the top item is
        /// already fully visible.
        /// </summary>
        private void ThumbnailRecyclerViewScrollUp(object sender, object e)
        {
            var firstVisible = ((LinearLayoutManager)_recyclerView.GetLayoutManager())
                .FindFirstCompletelyVisibleItemPosition();
            if (firstVisible != 0)
            {
                _recyclerView.SmoothScrollToPosition(firstVisible - 1);
            }
        }

        /// <summary>
        /// Follows the close button's path for a set PreviousFragment: it invokes the callback,
        /// clears the superzoom flag and pops immediately, and never defers to the activity's back
        /// handling.
        /// </summary>
        public override void OnBackPressed()
        {
            SuperZoomClosedCallback?.Invoke();

            if (Activity is not StartBaseActivity activity)
            {
                return;
            }

            activity.IsNavigatingToSuperzoom = false;
            activity.SupportFragmentManager.PopBackStackImmediate();
        }
    }
}
