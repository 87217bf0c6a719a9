/*
 * Backs a ViewPager of product images. Each page is inflated from a portrait or landscape layout,
 * gets its image through Glide, and may show a video play button or size-logo overlays. When the
 * session language is right-to-left, every lookup turns the pager position into an image index as
 * Count - position - 1, and SetPrimaryItem and GetItemPosition apply the same mirror. If an
 * image's main URL fails, the fallback URL at the same index is tried. If that also fails, the
 * image index is handed to FailedImageLoadAction. The owner is expected to set ImgClickAction and
 * FailedImageLoadAction, since pages invoke both directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Bumptech.Glide;
using Java.Lang;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Models;
using TelmeZo.Models.SBChairs;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using Xamarin.Essentials;
using Orientation = Android.Content.Res.Orientation;

namespace Next.Droid.Adapters.ProductPage
{
    public class ProductPageImagePagerAdapter : PagerAdapter
    {
        public delegate void ImgClick(object sender, View.TouchEventArgs args);

        public delegate void FailedImage(int position);

        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider =
            Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IAkamaiImageryHelper _akamaiImageryHelper = Ioc.Default.GetRequiredService<IAkamaiImageryHelper>();

        /// <summary>
        /// Invoked for every touch event on any page's image view, not only for taps.
        /// </summary>
        public ProductPageImagePagerAdapter.ImgClick ImgClickAction;

        /// <summary>
        /// Receives the image index, already mirrored for right-to-left, once both the main and the
        /// fallback load of that image have failed.
        /// </summary>
        public ProductPageImagePagerAdapter.FailedImage FailedImageLoadAction;
        /// <summary>
        /// Called with the first video item when its play button is clicked; only the ItemImagery
        /// constructor sets it.
        /// </summary>
        private readonly Action<ItemImagery>? _viewHolderAction_VideoPlayButtonClicked;

        /// <summary>
        /// Set only by the ItemImagery constructor; while it is null, no page shows a play button.
        /// </summary>
        private readonly List<ItemImagery>? _primaryImagery;
        /// <summary>
        /// Drives Count. Image i sits at pager position i left-to-right and at Count - 1 - i
        /// right-to-left.
        /// </summary>
        private readonly List<string> _mainImageUrls;
        /// <summary>
        /// Indexed like _mainImageUrls; the ItemImagery constructor leaves it null, which means no
        /// fallback load is ever attempted.
        /// </summary>
        private readonly List<string> _fallBackUrls;
        private readonly LayoutInflater _inflater;
        private readonly Orientation _deviceOrientation;
        
        /// <summary>
        /// Icon size and spacing are in dip and are converted to pixels only when padding is
        /// applied.
        /// </summary>
        private readonly int _iconSize = 18;
        private readonly int _iconSpacing = 4;
        /// <summary>
        /// Not readonly because a landscape InstantiateItem overwrites these values with 4 and 28
        /// dip for all later overlays.
        /// </summary>
        private int _iconBottomPadding = 22;
        private int _iconSidePadding = 8;

        /// <summary>
        /// Shared by every page; LayoutOverlay makes a new view whenever the stored one belongs to
        /// a different page layout.
        /// </summary>
        private ImageView? _petiteIconOverlayImage;
        private ImageView? _tallIconOverlayImage;

        /// <summary>
        /// Null with the ItemImagery constructor, so that path never draws logo overlays.
        /// </summary>
        private readonly List<Logo>? _logos;
        private Context _context;
        private readonly bool _isSBC;

        /// <summary>
        /// Runtime constructor for wrapping an existing Java object; it leaves every list and the
        /// context unset.
        /// </summary>
        public ProductPageImagePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ProductPageImagePagerAdapter(Context context, List<string> imgUrls, List<string> fallbackUrls,
                                            Orientation orientation, List<Logo> logos, bool isSBC = false)
        {
            // Null lists become empty, so Count is 0 and lookups find nothing. This path has no
            // ItemImagery, so the play button stays hidden.
            _mainImageUrls = imgUrls ?? new List<string>();
            _fallBackUrls = fallbackUrls ?? new List<string>();
            _context = context;
            _inflater = LayoutInflater.FromContext(context);
            _deviceOrientation = orientation;
            _logos = logos;
            _isSBC = isSBC;
        }

        public ProductPageImagePagerAdapter(Context context, List<ItemImagery> imgUrls, Orientation orientation, Action<ItemImagery>? viewHolderAction_VideoPlayButtonClicked, bool isSBC = false)
        {
            _mainImageUrls = new List<string>();
            _primaryImagery = imgUrls;
            // Copies each item's Image in order, so index i means the same item in both lists; the
            // play-button check relies on this.
            foreach (var img in imgUrls)
            {
                _mainImageUrls.Add(img.Image);
            }

            _context = context;
            _inflater = LayoutInflater.FromContext(context);
            _deviceOrientation = orientation;
            _isSBC = isSBC;
            _viewHolderAction_VideoPlayButtonClicked = viewHolderAction_VideoPlayButtonClicked;
        }

        public override int Count => _mainImageUrls?.Count ?? 0;

        /// <summary>
        /// This clears the drawable so the bitmap is freed. It does so only when the page object is
        /// an ImageView. Every page view is removed from the container.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            if (objectValue is View pageView)
            {
                container.RemoveView(pageView);
            }

            if (objectValue is ImageView imgHolder)
            {
                imgHolder.SetImageDrawable(null);
                imgHolder.Dispose();
            }
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // Both orientation branches replace this layout, view and image view with the inflated
            // ones.
            var layout = new RelativeLayout(_context)
            {
                Id = View.GenerateViewId()
            };

            View view = new View(_context)
            {
                Id = View.GenerateViewId()
            };
            ImageView imgHolder = new ImageView(_context)
            {
                Id = View.GenerateViewId()
            }; ;
            ImageButton imgButton;
            if (_deviceOrientation == Orientation.Portrait)
            {
                view = _inflater.Inflate(Resource.Layout.list_element_pdp_image, container, false);
                imgHolder = view.FindViewById<ImageView>(Resource.Id.plp_img);
                imgButton = view.FindViewById<ImageButton>(Resource.Id.playButtonOnImage);

                // The image view is made to fill its parent in both directions instead of keeping
                // the size set by the layout.
                if (_isSBC)
                {
                    imgHolder.LayoutParameters = new RelativeLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent);
                }
            }
            else
            {
                view = _inflater.Inflate(Resource.Layout.list_element_pdp_image_land, container, false);
                imgHolder = view.FindViewById<ImageView>(Resource.Id.plp_img);
                imgButton = view.FindViewById<ImageButton>(Resource.Id.playButtonOnImage);
                // Landscape icons sit further from the side and closer to the bottom.
                _iconSidePadding = 28;
                _iconBottomPadding = 4;
            }

            if (imgButton != null)
            {
                // The play button shows only on the page whose image index equals the index of the
                // first video item. The check uses the right-to-left mirrored index.
                var imageIndex = _clientSession.Country?.SelectedLanguage?.IsRightToLeft == true
                    ? Count - position - 1
                    : position;
                // Example: Count 5, right-to-left, position 0 gives imageIndex 4, so the button
                // shows if item 4 is the first video. FindIndex returns -1 when there is no video,
                // and that never matches.
                if (_primaryImagery is { } && imageIndex == _primaryImagery.FindIndex(x => x.IsVideo))
                {
                    imgButton.Visibility = ViewStates.Visible;

                    // Each page inflates a new button, so it gets exactly one handler, and the
                    // handler keeps that page's imageIndex.
                    imgButton.Click += delegate (object? o, EventArgs e)
                    {
                        _viewHolderAction_VideoPlayButtonClicked?.Invoke(_primaryImagery[imageIndex]);
                    };
                }
                else
                {
                    imgButton.Visibility = ViewStates.Gone;
                }
            }

            container.AddView(view, 0);
            imgHolder.Touch += (o, e) => { ImgClickAction(o, e); };
            // Overlays go into the relative layout found in the inflated view, not the one created
            // at the top.
            layout = view.FindViewById<RelativeLayout>(Resource.Id.imgOverlayRelativeLayout);

            if (_logos is not null)
            {
                // The logo page is the one that shows image 0: position 0 left-to-right, or Count
                // - 1 right-to-left.
                var logoPosition = _clientSession.Country.SelectedLanguage.IsRightToLeft
                    ? Count - 1
                    : 0;

                if (position == logoPosition && _logos.Count > 0)
                {
                    DoImageOverlays(layout, imgHolder);
                }
            }

            // Loading starts after the view is in the container; a failure goes down the fallback
            // chain below.
            LoadPDPImage(position, imgHolder);

            view.ContentDescription = _translationProvider.Translate("Image");
            view.ImportantForAccessibility = ImportantForAccessibility.Yes;
            // The returned view is the page key, which IsViewFromObject and DestroyItem expect.
            return view;
        }

        private void LoadPDPImage(int position, ImageView imgHolder)
        {
            // Mirrors the position the same way as the play-button check. ElementAtOrDefault gives
            // null past the end, so nothing loads.
            var imgPosition = _clientSession.Country?.SelectedLanguage?.IsRightToLeft == true
                ? _mainImageUrls.Count - position - 1
                : position;
            if (_mainImageUrls?.ElementAtOrDefault(imgPosition) is { } imgSrc)
            {
                // A failed main load hands the same image index to the fallback loader.
                var fallbackListener = new GenericGlideRequestListener
                {
                    FailedAction = () =>
                    {
                        LoadFallbackPDPImage(imgPosition, imgHolder);
                    }
                };

                Glide
                    .With(Xamarin.Essentials.Platform.CurrentActivity)
                    .Load(imgSrc)
                    .Listener(fallbackListener)
                    .Into(imgHolder);
            }
        }

        /// <summary>
        /// Tries the fallback URL for this image index; a second failure is reported to the owner.
        /// </summary>
        private void LoadFallbackPDPImage(int position, ImageView imgHolder)
        {
            var nextListener = new GenericGlideRequestListener
            {
                FailedAction = () =>
                {
                    RemoveFailedImageFromPager(position);
                }
            };

            Action loadImageAction = () =>
            {
                // If there is no fallback URL at this index, nothing is loaded and no failure is
                // reported.
                if (_fallBackUrls?.ElementAtOrDefault(position) is { } imgSrc2
                    && imgHolder is not null)
                {
                    Glide
                        .With(Xamarin.Essentials.Platform.CurrentActivity)
                        .Load(imgSrc2)
                        .Listener(nextListener)
                        .Into(imgHolder);
                }
            };

            // Posted to the main looper because Glide's Into must run on the UI thread.
            new Handler(Looper.MainLooper)
                .Post(new Java.Lang.Runnable(loadImageAction));
        }

        private void RemoveFailedImageFromPager(int position)
        {
            FailedImageLoadAction(position);
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view.Equals(objectValue);
        }

        /// <summary>
        /// Petite and tall icons stack at the bottom-start corner. Portrait with both gives petite
        /// 22 + 18 + 4 = 44 dip of bottom padding over tall's 22, so petite sits above tall.
        /// </summary>
        private void DoImageOverlays(RelativeLayout imgRelativeLayout, ImageView imgHolder)
        {
            // Match is case-insensitive but exact; other logo values draw nothing.
            var isPetite = _logos.Any(x => x.Img.ToLower() == "petit");

            var isTall = _logos.Any(x => x.Img.ToLower() == "tallt");

            if (isPetite)
            {
                LayoutOverlay(imgRelativeLayout, imgHolder, ref _petiteIconOverlayImage, Resource.Drawable.petit_image_icon,
                              () =>
                              {
                                  int padding = _iconBottomPadding;
                              
                                  if (isTall)
                                  {
                                      padding += _iconSize + _iconSpacing;
                                  }
                              
                                  return padding;
                              }, _iconSize);
            }

            if (isTall)
            {
                LayoutOverlay(imgRelativeLayout, imgHolder, ref _tallIconOverlayImage, Resource.Drawable.tall_image_icon,
                              () => _iconBottomPadding, _iconSize);
            }
        }
        
        /// <summary>
        /// The overlay view is made once per page layout and kept in the ref field. Later calls only reset its
        /// padding and layout rules. Padding is given in dip and turned into pixels. A padding of 0
        /// keeps the earlier padding.
        /// </summary>
        int LayoutOverlay(RelativeLayout imgRelativeLayout, ImageView imgHolder, ref ImageView overlay,
                          int overlayResource, Func<int> getPadding, int overlaySize, Action<RelativeLayout.LayoutParams>? updateParamsAction = null)
        {
            if (overlay == null || !imgRelativeLayout.Equals(overlay.Parent))
            {
                overlay = new ImageView(_context);
                overlay.SetImageResource(overlayResource);
                imgRelativeLayout.AddView(overlay);
            }

            var padding = getPadding();
            
            if (padding != 0)
            {
                overlay.SetPadding(_pixelDipConverterProvider.GetPixelFromDips(_iconSidePadding), 0,
                                   _pixelDipConverterProvider.GetPixelFromDips(_iconSidePadding),
                                   _pixelDipConverterProvider.GetPixelFromDips(padding));
            }

            // Fresh layout params on every call replace any rules from an earlier layout.
            RelativeLayout.LayoutParams newParms = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                                                                   ViewGroup.LayoutParams.WrapContent);
            overlay.LayoutParameters = newParms;

            if (updateParamsAction != null)
            {
                updateParamsAction(newParms);
            }
            else
            {
                // With no custom action, the overlay is aligned to the image's bottom and start
                // edges, so padding sets its offset from that corner.
                newParms.AddRule(LayoutRules.AlignBottom, imgHolder.Id);
                newParms.AddRule(LayoutRules.AlignStart, imgHolder.Id);
            }
            
            return padding;
        }

        /// <summary>
        /// Right-to-left passes the mirrored position to the base class, matching how pages were
        /// indexed.
        /// </summary>
        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (_clientSession.Country?.SelectedLanguage?.IsRightToLeft == true)
            {
                position = Count - position - 1;
            }

            base.SetPrimaryItem(container, position, @object);
        }

        public override int GetItemPosition(Java.Lang.Object @object)
        {
            // The base class reports PositionUnchanged by default.
            int pos = base.GetItemPosition(@object);
            if (_clientSession.Country?.SelectedLanguage?.IsRightToLeft == true)
            {
                // In right-to-left both sentinels become PositionNone, so every page is rebuilt on
                // a data change; real positions are mirrored.
                if (pos == PositionNone || pos == PositionUnchanged)
                {
                    pos = PositionNone;
                }
                else
                {
                    pos = Count - pos - 1;
                }
            }
            return pos;
        }
    }
}
