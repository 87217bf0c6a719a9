/*
 * Renders the ImageCarousel control as a ViewPager2 and keeps the element's Position in step with
 * the pager's current page in both directions. The adapter and page-change callback are rebuilt
 * from scratch when the element is set, when ItemsSource is replaced, and when the source
 * collection raises CollectionChanged. Two flags record which side started a position change, so
 * that an update from the pager to the element, or from the element to the pager, is not sent
 * back. Page selections reach Position only after the first image load reports, and at that point
 * the pager is moved to the element's Position. Taps and long presses on pages run the element's
 * commands with the parameters of the item at Position.
 */
using System;
using System.Linq;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Shared.Controls;
using AndroidX.ViewPager2.Widget;
using AlmeTix.Android.Renderers;
using System.ComponentModel;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Essentials;
using AlmeTix.Shared.Plp;
using Ioc = AlmeTix.Shared.Ioc;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using Android.Content;
using Microsoft.Extensions.DependencyInjection;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ImageCarousel), typeof(ImageCarouselRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class ImageCarouselRenderer : ViewRenderer<ImageCarousel, ViewPager2>, View.IOnClickListener, View.IOnLongClickListener
    {
        /// <summary>
        /// Set while the renderer moves the pager to match Element.Position, so
        /// ImagePager_PageSelected does not write that page back to the element.
        /// </summary>
        private bool _isUpdatingPositionFromBinding;
        /// <summary>
        /// Set while a page the user selected is written to Element.Position, so the Position
        /// branch of OnElementPropertyChanged does not move the pager again.
        /// </summary>
        private bool _isUpdatingPositionFromUser;
        /// <summary>
        /// Set to true only once, on the first image load callback, and never reset, not even when
        /// the adapter is rebuilt.
        /// </summary>
        private bool _isInitialLoadComplete;
        /// <summary>
        /// When false, the next selection of page 0 after the initial load is skipped once. It is
        /// reset from the EpmPlp feature flag on every adapter rebuild, so with the flag on no page
        /// 0 selection is skipped.
        /// </summary>
        private bool _hasPassedInitialLoad;
        private ImageCarouselPagerAdapter _imagePagerAdapter;
        private INotifyCollectionChanged _notifyCollectionChanged;
        private ImageCarouselOnPageChangeCallback _onPageChangeCallback;

        /// <summary>
        /// Moves the CollectionChanged subscription from the old source to the new one. Assigning
        /// null just unsubscribes.
        /// </summary>
        private INotifyCollectionChanged NotifyCollectionChanged
        {
            get { return _notifyCollectionChanged; }
            set
            {
                if (_notifyCollectionChanged != null)
                {
                    _notifyCollectionChanged.CollectionChanged -= ItemsSource_CollectionChanged;
                }

                _notifyCollectionChanged = value;

                if (_notifyCollectionChanged != null)
                {
                    _notifyCollectionChanged.CollectionChanged += ItemsSource_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// The PlpItemColor of the last selected image page, carrying that page's image view.
        /// Unbind clears the view reference.
        /// </summary>
        public PlpItemColor CurrentPlpItemColor
        {
            get; private set;
        }

        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();

        public ImageCarouselRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<ImageCarousel> e)
        {
            if (e.OldElement != null)
            {
                Unbind(e.OldElement);
            }

            if (e.NewElement != null)
            {
                // The native pager is only created once; a later element reuses it, gets a new
                // adapter and is rebound.
                if (Control == null)
                {
                    // Child Renderer Instantiation
                    var viewPager = new ViewPager2(Context)
                    {
                        OffscreenPageLimit = e.NewElement.OffscreenPageLimit,
                        Enabled = e.NewElement.IsEnabled
                    };

                    SetNativeControl(viewPager);
                    SetupCellLayout();
                }

                // Element is already the new element here, so this matches e.NewElement.
                SetUpImagePagerAdapter(Element.ItemsSource);
                Bind(e.NewElement);
            }

            base.OnElementChanged(e);
        }

        private void SetUpImagePagerAdapter(IEnumerable<Shared.Pdp.ImageCarouselItem> images)
        {
            // Releases the old adapter's holders and Glide loads and unregisters the old callback,
            // so it cannot report positions against the new item list.
            if (_imagePagerAdapter != null)
            {
                _imagePagerAdapter.Dispose();
                Control.Adapter = null;
                if (_onPageChangeCallback != null)
                {
                    Control.UnregisterOnPageChangeCallback(_onPageChangeCallback);
                    _onPageChangeCallback = null;
                }
            }

            // Orientation is read from the current configuration on each rebuild, so a rebuild
            // after rotation uses the matching page layout.
            _imagePagerAdapter = new ImageCarouselPagerAdapter(Control.Context, images, Control.Context.Resources.Configuration.Orientation)
            {
                ImageLoadCompletedAction = ImagePagerAdapter_ImageLoadCompleted,
                BackgroundColor = Element.CellBackgroundColor.ToAndroid(),
                OnClickListener = this,
            };

            // Without this flag the adapter's long-click listener stays null, so long presses on
            // images do nothing.
            if (_featureService.IsFeatureActive("PlpLongPressToProductPeek"))
            {
                _imagePagerAdapter.OnLongClickListener = this;
            }

            _hasPassedInitialLoad = _featureService.IsFeatureActive("EpmPlp");

            _onPageChangeCallback = new ImageCarouselOnPageChangeCallback()
            {
                PageSelectedAction = ImagePager_PageSelected
            };

            Control.RegisterOnPageChangeCallback(_onPageChangeCallback);
            // If the session, country or language is null, the pager falls back to left-to-right.
            Control.LayoutDirection = _clientSession.Country?.SelectedLanguage?.IsRightToLeft ?? false ? global::Android.Views.LayoutDirection.Rtl : global::Android.Views.LayoutDirection.Ltr;
            // Assigned last, so the callback and layout direction are in place before any page
            // binds.
            Control.Adapter = _imagePagerAdapter;
        }

        void SetupCellLayout()
        {
            // With clipping to padding off, neighbouring pages show inside the side insets. Inset
            // and spacing values are cast straight to int pixels, so for example 20.7 becomes 20.
            Control.SetClipToPadding(false);
            Control.SetPadding((int)Element.PeekAreaInsets.Left, 0, (int)Element.PeekAreaInsets.Right, 0);
            Control.SetPageTransformer(new MarginPageTransformer((int)Element.CellSpacing));
        }

        void ImagePager_PageSelected(int position)
        {
            // A ViewPager2's first child is its internal RecyclerView. The holder is null for a
            // page that is not laid out yet, which leaves CurrentPlpItemColor unchanged.
            if (Control.GetChildAt(0) is RecyclerView childView)
            {
                if (childView.FindViewHolderForAdapterPosition(position) is CarouselImageViewHolder view)
                {
                    var exactImageView = view.ImageCarouselImageView;
                    var uri = Element.ItemsSource.ElementAt(position);
                    if (uri.ImageTappedCommandParameter is PlpItemColor plpItemColorCreated)
                    {
                        plpItemColorCreated.ImageViewMetaData = new Shared.Models.TransitionImageData(exactImageView, uri.Image);
                        CurrentPlpItemColor = plpItemColorCreated;
                    }
                }
            }

            // Selections the renderer caused, and those before the first image load, do not update
            // Element.Position.
            if (!_isUpdatingPositionFromBinding && _isInitialLoadComplete)
            {
                // If ItemsSource is null the count is null and the comparison is false, so nothing
                // is written.
                if (position < Element.ItemsSource?.Count())
                {
                    // For example, with EpmPlp off, the first page 0 selection after load only
                    // sets the flag, and later page 0 selections go through.
                    if (position == 0 && !_hasPassedInitialLoad)
                    {
                        _hasPassedInitialLoad = true;
                        return;
                    }

                    _isUpdatingPositionFromUser = true;
                    Element.Position = position;
                    _isUpdatingPositionFromUser = false;

                    //Of the model item at the passed in index, get as a PlpItemColor that hopefully got set in the renderer (horrendous bodge to show what colour someone was scrolling too). Null is likely as this isnt the amended format, but in case
                    if (Element.ItemsSource.ElementAt(Element.Position).ImageTappedCommandParameter is PlpItemColor plpItemColor)
                    {
                        // The selected colour's name is sent as an analytics event for each
                        // user-driven change to a colour page.
                        var colorName = plpItemColor.Name;
                        _analyticsService.SendEventToFirebase("PLP", "plp_colour_option", colorName);
                    }
                }
            }
        }

        /// <summary>
        /// Runs for every image load: a failed one runs ImageLoadFailedCommand with its image; the rest
        /// happens on the first one only, where success or failure both count as loaded.
        /// </summary>
        void ImagePagerAdapter_ImageLoadCompleted(bool success, string image)
        {
            // Glide callbacks can arrive after the renderer has lost its element.
            if (Element == null)
            {
                return;
            }

            if (!success && Element.ImageLoadFailedCommand?.CanExecute(image) == true)
            {
                Element.ImageLoadFailedCommand.Execute(image);
            }

            // Only the first callback gets here; later ones only run the failure command above.
            if (!_isInitialLoadComplete)
            {
                _isInitialLoadComplete = true;
                if (Element.Position != Control.CurrentItem)
                {
                    // In some scenarios we observed that the carousel was rendered according to it's binding source. However,
                    // we needed to update the carousel to the last shown image. Since the carousel was being rendered at least
                    // once, we need to check if the last shown image matches and only redraw if there's a mismatch. In the case
                    // that we don't update the position, we would have to wait for the user to interact with the carousel.
                    _isUpdatingPositionFromBinding = true;
                    Control.SetCurrentItem(Element.Position, true);
                    _isUpdatingPositionFromBinding = false;
                }

                // Because the flag is never reset, this command runs at most once per renderer.
                if (Element.InitialLoadCompleteCommand != null
                    && Element.InitialLoadCompleteCommand.CanExecute(null))
                {
                    Element.InitialLoadCompleteCommand.Execute(null);
                }
            }
        }

        void Unbind(ImageCarousel oldElement)
        {
            if(CurrentPlpItemColor != null)
            {
                // Stops the model from keeping a reference to this renderer's image view.
                CurrentPlpItemColor.ImageViewMetaData = null;
            }

            NotifyCollectionChanged = null;
        }

        void Bind(ImageCarousel newElement)
        {
            NotifyCollectionChanged = newElement.ItemsSource as INotifyCollectionChanged;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Element == null || Control == null)
            {
                return;
            }

            if (e.PropertyName == ImageCarousel.ItemsSourceProperty.PropertyName)
            {
                // A change of value re-enters this method through the Position branch, which posts
                // a move to page 0.
                Element.Position = 0;

                NotifyCollectionChanged = Element.ItemsSource as INotifyCollectionChanged;

                SetUpImagePagerAdapter(Element.ItemsSource);
            }
            else if (e.PropertyName == ImageCarousel.PositionProperty.PropertyName)
            {
                if (!_isUpdatingPositionFromUser)
                {
                    // For example, a Position of 5 with three items is ignored and the pager stays
                    // put.
                    if (Element.Position < Element.ItemsSource?.Count())
                    {
                        // The flag is set inside the posted action so it covers the actual
                        // SetCurrentItem call.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            _isUpdatingPositionFromBinding = true;
                            Control.SetCurrentItem(Element.Position, true);
                            _isUpdatingPositionFromBinding = false;
                        });
                    }
                }
            }
            else if (e.PropertyName == Xamarin.Forms.VisualElement.IsEnabledProperty.PropertyName)
            {
                Control.Enabled = Element.IsEnabled;
            }
            else if (e.PropertyName == ImageCarousel.PeekAreaInsetsProperty.PropertyName
                || e.PropertyName == ImageCarousel.CellSpacingProperty.PropertyName)
            {
                SetupCellLayout();
            }
        }

        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Control == null)
            {
                return;
            }

            // The collection may raise its event off the UI thread, so the rebuild is posted to
            // the main thread. Element is checked again because it may change before the action
            // runs.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (Element != null)
                {
                    Element.Position = 0;
                }

                SetUpImagePagerAdapter(Element?.ItemsSource);
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the CollectionChanged handler from the current source and the image view
                // reference from the current colour item.
                Unbind(Element);
            }

            base.Dispose(disposing);
        }

        void View.IOnClickListener.OnClick(View? v)
        {
            // The item comes from Element.Position, not from the tapped view, so this depends on
            // Position following the current page.
            var model = Element.ItemsSource.ElementAt(Element.Position);
            if (Element.ItemTappedCommand != null && Element.ItemTappedCommand.CanExecute(model.ImageTappedCommandParameter))
            {
                Element.ItemTappedCommand.Execute(model.ImageTappedCommandParameter);
            }
        }

        bool View.IOnLongClickListener.OnLongClick(View? v)
        {
            var model = Element.ItemsSource.ElementAt(Element.Position);
            if (Element.ItemLongPressCommand != null && Element.ItemLongPressCommand.CanExecute(model.ImageLongPressCommandParameter))
            {
                Element.ItemLongPressCommand.Execute(model.ImageLongPressCommandParameter);
            }
            // Returning true marks the long press as handled, so no click follows it.
            return true;
        }


        /// <summary>
        /// Forwards ViewPager2 page selections to the renderer's ImagePager_PageSelected.
        /// </summary>
        private class ImageCarouselOnPageChangeCallback : ViewPager2.OnPageChangeCallback
        {
            public Action<int> PageSelectedAction { get; set; }

            public override void OnPageSelected(int position)
            {
                PageSelectedAction?.Invoke(position);
                base.OnPageSelected(position);
            }
        }
    }
}
