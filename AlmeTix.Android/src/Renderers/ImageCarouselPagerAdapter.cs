/*
 * Supplies pages to a ViewPager2 carousel and picks one of two page kinds per item: an image page,
 * or a find-similar page when the item has a FindSimilarItemContext. Image pages come from a
 * portrait or landscape layout chosen by the orientation given at construction. Their holders load
 * the item's image with Glide and fall back to a second image on error, reporting the outcome
 * through ImageLoadCompletedAction. The owner sets the listeners, background colour and callback
 * before pages are created; they are read when holders are created or bound. Created image holders
 * are kept so that disposing the adapter disposes them and cancels their Glide loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.Pdp;
using AlmeTix.Android.Helpers;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using Xamarin.Essentials;
using AlmeTix.Android.Controls;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Providers;
using Ioc = AlmeTix.Shared.Ioc;
using AlmeTix.Shared.Providers.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Android.Renderers
{
    public class ImageCarouselPagerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Only image holders are added here; find-similar holders are not kept. The list only
        /// grows until Dispose empties it.
        /// </summary>
        private readonly List<CarouselImageViewHolder> _imageViewHolders = new List<CarouselImageViewHolder>();

        private const int ViewTypeImage = 0;
        private const int ViewTypeFindSimilar = 1;

        private readonly IList<ImageCarouselItem> _images;
        private readonly LayoutInflater _inflater;
        private readonly global::Android.Content.Res.Orientation _deviceOrientation;
        private readonly Context _context;

        /// <summary>
        /// Given to each image holder at creation. The holder calls it with true and the image on
        /// primary or fallback success, and with false when the fallback also fails.
        /// </summary>
        public Action<bool, string> ImageLoadCompletedAction { get; set; }
        public View.IOnClickListener OnClickListener { get; set; }
        public View.IOnLongClickListener OnLongClickListener { get; set; }
        public global::Android.Graphics.Color BackgroundColor { get; set; }
        /// <summary>
        /// Resolved when the field initialises, so the service container must be ready before any
        /// adapter is created, including through the JNI constructor.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        /// <summary>
        /// Leaves _images null, which ItemCount handles by reporting zero items.
        /// </summary>
        public ImageCarouselPagerAdapter(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        public ImageCarouselPagerAdapter(Context context, IEnumerable<ImageCarouselItem> images, global::Android.Content.Res.Orientation orientation)
        {
            // Copies the items into a new list, so later changes to the source collection are not
            // seen here. A null source gives an empty carousel.
            _images = images?.ToList() ?? new List<ImageCarouselItem>();
            _context = context;
            _inflater = LayoutInflater.FromContext(context);
            _deviceOrientation = orientation;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var vh in _imageViewHolders)
                {
                    vh.Dispose();
                }

                _imageViewHolders.Clear();
            }

            base.Dispose(disposing);
        }

        public override int ItemCount => _images?.Count() ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is CarouselImageViewHolder imgVH)
            {
                // ElementAtOrDefault gives null for an out-of-range position. LoadImage then only
                // clears the view and sets its listeners.
                imgVH.LoadImage(_images?.ElementAtOrDefault(position), OnClickListener, OnLongClickListener);
            }
            else if (holder is CarouselFindSimilarViewHolder findSimilarVH)
            {
                findSimilarVH.BindItem(_images[position]);
            }
        }

        public override int GetItemViewType(int position)
        {
            // For example, an item with a non-null FindSimilarItemContext yields 1 and is built by
            // OnCreateFindSimilarViewHolder.
            return _images[position].FindSimilarItemContext == null
                ? ViewTypeImage
                : ViewTypeFindSimilar;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return viewType == ViewTypeFindSimilar
                ? OnCreateFindSimilarViewHolder(parent)
                : OnCreateImageViewHolder(parent);
        }


        private RecyclerView.ViewHolder OnCreateImageViewHolder(ViewGroup parent)
        {
            var v = new View(_context)
            {
                Id = View.GenerateViewId()
            };

            // Any orientation other than Portrait, including landscape, uses the _land layout.
            v = _deviceOrientation == global::Android.Content.Res.Orientation.Portrait
                ? _inflater.Inflate(Resource.Layout.carousel_image_pager, parent, false)
                : _inflater.Inflate(Resource.Layout.carousel_image_pager_land, parent, false);
            // to fix the talkback issue in image carousel where content is isn't read out when swiped through images
            v.ContentDescription = _translationProvider.Translate("Image");
            // Makes TalkBack treat the page as a focusable element so the description above is
            // announced.
            v.ImportantForAccessibility = ImportantForAccessibility.Yes;
            v.SetBackgroundColor(BackgroundColor);

            var vh = new CarouselImageViewHolder(v, ImageLoadCompletedAction);
            // Kept so Dispose can release this holder along with its Glide request.
            _imageViewHolders.Add(vh);
            return vh;
        }

        private RecyclerView.ViewHolder OnCreateFindSimilarViewHolder(ViewGroup parent)
        {
            // The find-similar holder hosts fragments through the child fragment manager of the
            // fragment that contains the pager.
            var fragment = FragmentManager.FindFragment(parent) as AndroidX.Fragment.App.Fragment;

            var v = new View(_context)
            {
                Id = View.GenerateViewId()
            };
            v = _inflater.Inflate(Resource.Layout.carousel_find_similar_pager, parent, false);

            return new CarouselFindSimilarViewHolder(fragment.ChildFragmentManager, v, _context);
        }
    }

    /// <summary>
    /// Wraps the carousel ImageView of one image page. It reuses two Glide listeners across every
    /// bind; _image changes on each LoadImage call.
    /// </summary>
    public class CarouselImageViewHolder : RecyclerView.ViewHolder
    {
        private readonly Action<bool, string> _imageLoadCompleteCallback;
        /// <summary>
        /// Read by the listeners when they fire, not when the request starts, so callbacks report
        /// the image of the most recent bind.
        /// </summary>
        private string _image;
        private readonly GenericGlideRequestListener _primaryGlideListener;
        private readonly GenericGlideRequestListener _fallbackGlideListener;

        public ImageView ImageCarouselImageView { get; }

        public CarouselImageViewHolder(View view, Action<bool, string> imageLoadCompleteCallback) : base(view)
        {
            ImageCarouselImageView = view.FindViewById<ImageView>(Resource.Id.CarouselImage);
            _imageLoadCompleteCallback = imageLoadCompleteCallback;
            // Reports success only. A primary failure is reported through the fallback listener,
            // once the error request finishes.
            _primaryGlideListener = new GenericGlideRequestListener
            {
                SuccesAction = () =>
                {
                    _imageLoadCompleteCallback?.Invoke(true, _image);
                }
            };
            _fallbackGlideListener = new GenericGlideRequestListener
            {
                FailedAction = () =>
                {
                    _imageLoadCompleteCallback?.Invoke(false, _image);
                },
                SuccesAction = () =>
                {
                    _imageLoadCompleteCallback?.Invoke(true, _image);
                }
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancels this view's Glide load and removes its click listener before the holder
                // is released.
                ClearImageView();
            }

            base.Dispose(disposing);
        }

        public void LoadImage(ImageCarouselItem imageCarouselItem, View.IOnClickListener onClickListener, View.IOnLongClickListener onLongClickListener)
        {
            if (ImageCarouselImageView == null)
            {
                return;
            }

            if (imageCarouselItem?.ImageTappedCommandParameter is PlpItemColor plpItem)
            {
                // A random suffix gives each view showing the same URL its own transition name.
                // For example, a URL ending a.jpg becomes a.jpg12345.
                var randomNumber = new Random().Next().ToString();
                ImageCarouselImageView.TransitionName = plpItem.ImageUrl + randomNumber;
            }

            // Recycled holders may still have a load from an earlier position in progress.
            // Clearing first cancels it before the new request starts.
            ClearImageView();
            ImageCarouselImageView.SetOnClickListener(onClickListener);
            ImageCarouselImageView.SetOnLongClickListener(onLongClickListener);
            ImageCarouselImageView.HapticFeedbackEnabled = true;
            if (imageCarouselItem != null)
            {
                ImageCarouselImageView.SetViewIdResourceName(imageCarouselItem.AutomationId);
                _image = imageCarouselItem.Image;

                // Built here but not started. Passing it to Error makes Glide run it only when the
                // primary load fails.
                var fallback = Glide
                    .With(Platform.CurrentActivity)
                    .Load(imageCarouselItem.FallbackImage)
                    .Listener(_fallbackGlideListener)
                    .SkipMemoryCache(true);

                // NoTransformation shows the bitmap without Glide's default crop or fit. Both
                // requests skip the memory cache, so each bind fetches from disk or network.
                Glide
                    .With(Platform.CurrentActivity)
                    .Load(imageCarouselItem.Image)
                    .Apply(RequestOptions.NoTransformation())
                    .Listener(_primaryGlideListener)
                    .Error(fallback)
                    .SkipMemoryCache(true)
                    .Into(ImageCarouselImageView);
            }
        }

        private void ClearImageView()
        {
            if (ImageCarouselImageView == null)
            {
                return;
            }

            // Glide is bound to the current activity, so clearing needs an activity to be
            // available.
            Glide.With(Platform.CurrentActivity).Clear(ImageCarouselImageView);
            ImageCarouselImageView.SetOnClickListener(null);
        }
    }
}
