/*
 * Drives a product detail screen from a shared page view model, filling an image pager with dot
 * indicators, a horizontal "style with" list, legal warnings, a favourites heart, a side
 * add-to-bag button and an optional promotional banner. OnResume watches view-model properties,
 * attaches click handlers and rebuilds the pager when needed, while OnPause and OnStop undo that
 * wiring in matching pairs. When content is ready, LoadProduct fills each section on the UI thread
 * and then fades the loading spinner; the spinner's animation-end callback reveals the scroll
 * view. Per-colour and per-option state, such as favourites and legal warnings, is read from the
 * last details fragment held by the base class.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Transition;
using Java.Lang;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.ProductPage;
using Next.Droid.Fragments.Monetate;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using static TelmeZo.ListExtensions;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using Xamarin.Essentials;

namespace Next.Droid.Fragments.ProductPage
{
    /// <summary>
    /// Listens to its own spinner fade so it can reveal the page when the fade ends, and handles
    /// clicks on the favourites icon only.
    /// </summary>
    public class ProductPageFragment : ProductPageBaseFragment, Animation.IAnimationListener, View.IOnClickListener
    {
        /// <summary>
        /// Every service is resolved from the container when the fragment is constructed, and
        /// GetRequiredService throws if a registration is absent, so creating the fragment depends
        /// on all of these being registered.
        /// </summary>
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly IFacebookService _facebookService = Ioc.Default.GetRequiredService<IFacebookService>();
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly FavouritesDataContext _favouritesDataContext = Ioc.Default.GetRequiredService<FavouritesDataContext>();

        private ViewPager ImagePager;
        private LinearLayout ImagePagerIndicator;
        private TextView StyleWithTextView;
        /// <summary>
        /// Holds one dot per pager page, and is null when there is at most one page or after
        /// OnPause; ImagePager_PageScrolled skips dot updates while it is null.
        /// </summary>
        private ImageView[] Indicators;
        /// <summary>
        /// Index of the highlighted dot in left-to-right order. It is also passed to the zoom
        /// screen as the image to open on.
        /// </summary>
        private int ActiveIndicator;
        private NextLoadingSpinnerViewGrey LoadingSpinner;
        private TinyMessageSubscriptionToken updateShoppingListMessageToken;
        private LinearLayout LegalwarningsContainer;
        private ImageView favouritePhoneImageView;
        private ImageView topStickyBannerImageView;
        private SideAddToBagButton _sideAddToBagButton;
        private TextView _intelRecTitleTextView;
        private TextView _browseCollectionTextView;
        /// <summary>
        /// These four swipe fields are recomputed on each page change in ImagePager_PageScrolled
        /// and are not read elsewhere in this class.
        /// </summary>
        private int swipeDirection;
        private int indexOfCurrentViewHolder;
        private int indexOfNextViewHolder;
        private int indexOfNextImage;
        private ImageView currentImageView;
        private ImageView nextImageView;
        /// <summary>
        /// Set in OnPause and not cleared in this class, so once the page has been paused it counts
        /// as a return rather than a first load in OnResume and OnAnimationEnd.
        /// </summary>
        private bool FromPause;

        /// <summary>
        /// Gates the content-view event so it goes out once per visible session; OnResume sets it
        /// back to true after a pause.
        /// </summary>
        private bool _shouldSendFbViewedEvent = true;

        public ProductPageFragment() : base() { }

        protected override int LayoutResource => Resource.Layout.ProductsPageFragment;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var contentView = base.OnCreateView(inflater, container: null, savedInstanceState);
            // Must run before anything below, because every view field used in this method is
            // assigned from the inflated view here.
            FindViewsByIds(contentView);

            RootConstraintLayout.SetBackgroundColor(Android.Graphics.Color.White);
            // Keeps up to 20 pages on each side of the current one alive, so swiping back does not
            // rebuild pages that were already shown.
            ImagePager.OffscreenPageLimit = 20;
            ProductPageScrollView.SmoothScrollingEnabled = true;

            StyleWithTextView.Translate();
            StyleWithTextView.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            // These two headers use null-conditional calls because they may not exist in the
            // layout.
            _intelRecTitleTextView?.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            _browseCollectionTextView?.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);

            if (ClientSession.Current.FeatureEnabled("Favourites"))
            {
                // The token is kept so OnStop can unsubscribe; it stays null when the feature is
                // off.
                updateShoppingListMessageToken = MessageHub.Current.Subscribe<ShoppingListUpdatedMessage>(ShoppingListUpdatedFromFLP);
            }

            if (InitFailed)
            {
                // Shows the error page but does not return, so the rest of the setup still runs.
                RootConstraintLayout.ShowErrorPage(GetType().Name, "PDP Detail fragment view model failed to initialise", ViewModel.LeadProduct);
            }

            // Clearance items never show the "style with" section, so it is hidden from the start.
            if (ViewModel.ClearanceItemInfoItem != null)
            {
                StyleWithContainer.Visibility = ViewStates.Gone;
                StyleWithTextView.Visibility = ViewStates.Gone;
                StyleWithRecycler.Visibility = ViewStates.Gone;
            }

            return contentView;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (FromPause)
            {
                LoadingSpinner.Visibility = ViewStates.Gone;
            }

            // Registered on every resume and removed in OnStop with the same method groups, so
            // each registration has a matching removal.
            ViewModel.WatchProperty(nameof(ProductPageViewModel.ZoomImageUrls), ZoomImageUrlsChanged);
            ViewModel.WatchProperty(nameof(ProductPageViewModel.ContentProcessed), LoadProduct);
            ViewModel.WatchProperty(nameof(ProductPageViewModel.BannerContent), SetupCmsAndMonetateBanners);
            ViewModel.WatchProperty(nameof(ProductPageViewModel.ShowStyleWith), UpdateStyleWithVisibility);
            // Applies the current ShowStyleWith value now instead of waiting for the property to
            // change.
            UpdateStyleWithVisibility();

            // Chooses between three paths: on a return from pause only the style list is reloaded,
            // a clearance item derives its lead product from the clearance number and loads at
            // once, and otherwise loading happens now only if content is already processed. If it
            // is not, the ContentProcessed watcher calls LoadProduct later.
            if (FromPause)
            {
                LoadingSpinner.Visibility = ViewStates.Gone;
                if (ViewModel.ContentProcessed)
                {
                    LoadStyleWith();
                }
                // Re-arms the content-view event so a return to the page is reported again.
                _shouldSendFbViewedEvent = true;
                SendFacebookProductPageEventIfNeeded();
            }
            else if (ViewModel.ClearanceItemInfoItem != null)
            {
                // The dashed form is derived from the lead product before UpdateTitleAndImages
                // runs, since that call reads the updated lead product.
                ViewModel.LeadProduct = ViewModel.ClearanceItemInfoItem.ItemNumber;
                ViewModel.LeadProductWithDash = ViewModel.LeadProduct.AddDashesInItemCode();
                ViewModel.UpdateTitleAndImages();

                StyleWithContainer.Visibility = ViewStates.Gone;
                StyleWithTextView.Visibility = ViewStates.Gone;
                StyleWithRecycler.Visibility = ViewStates.Gone;

                LoadProduct();
            }
            else if (ViewModel.ContentProcessed)
            {
                LoadProduct();
            }

            SetupCmsAndMonetateBanners();
            ToolbarController?.ToggleToolbarScrolling(true);

            Subscribe();

            // Keeps the style list hidden until content is processed; LoadStyleWith shows it
            // later.
            if (!ViewModel.ContentProcessed)
            {
                StyleWithContainer.Visibility = ViewStates.Gone;
                StyleWithRecycler.Visibility = ViewStates.Gone;
            }

            _messageHub.PublishMessage(new AnalyticsMessage("PDP"));

            // The pager is rebuilt after a rotation, or when OnStop has cleared its adapter, and
            // it restores the last logical page through currentPosition.
            if (ConfigurationChanged || ImagePager.Adapter == null)
            {
                SetUpImagePagerAdapter(ViewModel.ZoomImageUrls, ViewModel.ImageUrls, currentPosition);
            }
            // The flag is consumed here so the next resume does not rebuild without cause.
            ConfigurationChanged = false;

            // With the "CheckOut" feature included the top banner stays hidden. Otherwise Glide
            // loads the remote image, and the view is made visible only from the success callback,
            // so a failed load leaves the visibility unchanged.
            if (ClientSession.Current.FeatureIncluded("CheckOut"))
            {
                topStickyBannerImageView.Visibility = ViewStates.Gone;
            }
            else
            {
                var img_glide_request_listener = new GenericGlideRequestListener();
                img_glide_request_listener.SuccesAction = () =>
                {
                    topStickyBannerImageView.Visibility = ViewStates.Visible;
                    return;
                };
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load("https://xcdn.shop.example/Common/Items/Default/Default/apps/BrowseOnly.png").Listener(img_glide_request_listener).Into(topStickyBannerImageView);
            }

            if (!string.IsNullOrEmpty(Title))
            {
                SynchroniseToolbarAndMegaNav();
            }

            // Not awaited; it runs alongside the rest of the resume, and LoadProduct starts the
            // same check again once content is loaded.
            CreateSideAddToBagButtonIfNeededAsync().FireAndForget();
        }


        public override void OnPause()
        {
            FromPause = true;
            // Detaches the handlers attached in Subscribe so a later resume does not attach them a
            // second time.
            Unsubscribe();

            // Stops ImagePager_PageScrolled from touching dots while paused; BuildPagerIndicators
            // creates a new array.
            Indicators = null;
            base.OnPause();
        }

        public override void OnStop()
        {
            // The adapter is detached before it is disposed so the pager does not draw from a
            // disposed adapter; the null adapter also makes the next OnResume rebuild it.
            ImagePager.Adapter = null;
            ImagePagerAdapter?.Dispose();

            base.OnStop();

            // The token is null when the favourites feature was off in OnCreateView.
            if (updateShoppingListMessageToken != null)
            {
                MessageHub.Current.Unsubscribe<ShoppingListUpdatedMessage>(updateShoppingListMessageToken);
            }

            // Each removal uses the same method group that OnResume registered, so the watchers
            // pair up.
            ViewModel.UnwatchProperty(nameof(ProductPageViewModel.ZoomImageUrls), ZoomImageUrlsChanged);
            ViewModel.UnwatchProperty(nameof(ProductPageViewModel.ContentProcessed), LoadProduct);
            ViewModel.UnwatchProperty(nameof(ProductPageViewModel.BannerContent), SetupCmsAndMonetateBanners);
            ViewModel.UnwatchProperty(nameof(ProductPageViewModel.ShowStyleWith), UpdateStyleWithVisibility);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Repeats the OnStop teardown; the null-conditional call lets it run whether or not an
            // adapter exists.
            ImagePager.Adapter = null;
            ImagePagerAdapter?.Dispose();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Only sets a flag; the pager is rebuilt in the next OnResume.
            ConfigurationChanged = true;
        }

        private void ZoomImageUrlsChanged()
        {
            // No position is passed, so a change to the image list sends the pager back to the
            // first image.
            SetUpImagePagerAdapter(ViewModel.ZoomImageUrls, ViewModel.ImageUrls);
        }

        private void Subscribe()
        {
            // Subscribe and Unsubscribe run as a pair on each resume and pause, keeping one
            // handler per event.
            favouritePhoneImageView.SetOnClickListener(this);
            _sideAddToBagButton.Clicked += AddToBagOrLaunchSizeSelector;
            SetFavouritesImageIcon();
        }

        private void Unsubscribe()
        {
            favouritePhoneImageView.SetOnClickListener(null);
            _sideAddToBagButton.Clicked -= AddToBagOrLaunchSizeSelector;
        }

        private void AddToBagOrLaunchSizeSelector(object sender, EventArgs eventArgs)
        {
            // Add to bag is delegated to the first details fragment; nothing happens if there is
            // none.
            ProductPageDetailsFragments.FirstOrDefault()?.AddToBagOrLaunchSizeSelector();
        }

        /// <summary>
        /// Fills every section and then starts a 400 ms fade of the spinner from opaque to clear,
        /// with the scroll view hidden in the meantime; OnAnimationEnd then hides the spinner and
        /// shows the content. The whole body runs on the UI thread because the ContentProcessed
        /// watcher can call it.
        /// </summary>
        public void LoadProduct()
        {
            try
            {
                Activity?.RunOnUiThread(() =>
                {
                    LoadProductOptions();
                    LoadStyleWith();
                    LoadIntellRecommmendation();
                    SetFavouritesImageIcon();
                    UpdateLegalWarnings();

                    // Invisible rather than Gone, so the scroll view keeps its layout space while
                    // hidden.
                    ProductPageScrollView.Visibility = ViewStates.Invisible;
                    Animation animation = new AlphaAnimation(1f, 0f);
                    // This fragment is the listener, so OnAnimationEnd runs when the spinner fade
                    // finishes.
                    animation.SetAnimationListener(this);
                    animation.Interpolator = new AccelerateInterpolator();
                    animation.Duration = 400;
                    animation.RepeatCount = 0;
                    LoadingSpinner.StartAnimation(animation);

                    CreateSideAddToBagButtonIfNeededAsync().FireAndForget();
                    // Sends the content-view event only if it is still armed; see
                    // SendFacebookProductPageEventIfNeeded.
                    SendFacebookProductPageEventIfNeeded();
                });
            }
            catch (ArgumentException)
            {
                Activity?.OnBackPressed();
            }
        }

        /// <summary>
        /// Shows the side button whenever the last details fragment is eligible, and queues its
        /// attention animation only when that view model enables it.
        /// </summary>
        private async Task CreateSideAddToBagButtonIfNeededAsync()
        {
            if (ShouldShowSideAddToBagButton())
            {
                // LastProductPageDetailsFragment cannot be null here, because
                // ShouldShowSideAddToBagButton returns true only when it and its view model exist.
                var animationEnabled = await LastProductPageDetailsFragment.ViewModel.IsSideAddToBagAnimationEnabledAsync();

                _sideAddToBagButton.Visibility = ViewStates.Visible;
                if (animationEnabled)
                {
                    _sideAddToBagButton.QueueAnimation();
                }
            }
        }

        private bool ShouldShowSideAddToBagButton()
        {
            // The comparison with true treats a missing fragment or view model as not eligible.
            return LastProductPageDetailsFragment?.ViewModel?.IsSideAddToBagEligible == true;
        }

        /// <summary>
        /// Builds a new adapter for the "style with" list when the item is not a clearance item,
        /// has styles and allows the section; in every other case both containers are hidden.
        /// </summary>
        private void LoadStyleWith()
        {
            ProductPageStyleWithAdapter adapter;
            if (ViewModel.ClearanceItemInfoItem == null)
            {
                if (ViewModel.Styles?.Any() == true && ViewModel.ShowStyleWith)
                {
                    adapter = new ProductPageStyleWithAdapter();
                    if (ViewModel.IsSuitsItem)
                    {
                        // Finds the first set item whose name contains "jacket", in any case, and
                        // the first containing "trousers". Their item numbers are then dropped
                        // from the list, so a suit does not suggest its own pieces; both sides
                        // pass through RemoveDashesInItemCode so they compare in the same form.
                        var jacketItemNo = ViewModel.SetItems?.FirstOrDefault(item => item.Name.ToLower().Contains("jacket"))?.ItemNumber?.RemoveDashesInItemCode();
                        var trouserItemNo = ViewModel.SetItems?.FirstOrDefault(item => item.Name.ToLower().Contains("trousers"))?.ItemNumber?.RemoveDashesInItemCode();
                        adapter.Styles = ViewModel.Styles
                            .Where(s => s.Target.RemoveDashesInItemCode() != jacketItemNo && s.Target.RemoveDashesInItemCode() != trouserItemNo)
                            .ToList() ?? new List<ProductStyle>();
                    }
                    else
                    {
                        // Normal app mode lists every style; any other mode uses the default
                        // styles without the lead product.
                        adapter.Styles = DeviceDetail.Current.Client.AppMode == AppMode.Normal ? ViewModel.Styles.ToList() : ViewModel.DefaultStylesWithoutLead.ToList();
                    }
                    Activity.RunOnUiThread(() =>
                    {
                        if (adapter != null)
                        {
                            adapter.StyleSelected = StyleWithSelected;
                            adapter.SelectedItemIdx = InitialSelectionIdx;
                            // Orientation 0 below is LinearLayoutManager's horizontal value, so
                            // the styles scroll sideways.
                            StyleWithRecycler.SetAdapter(adapter);
                            var layoutManeger = new LinearLayoutManager(Context);
                            layoutManeger.Orientation = 0;
                            StyleWithRecycler.SetLayoutManager(layoutManeger);
                            StyleWithContainer.Visibility = ViewStates.Visible;
                            StyleWithRecycler.Visibility = ViewStates.Visible;
                        }
                    });
                }
                else
                {
                    StyleWithContainer.Visibility = ViewStates.Gone;
                    StyleWithRecycler.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                StyleWithContainer.Visibility = ViewStates.Gone;
                StyleWithRecycler.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Only hides the section. Showing it again is left to LoadStyleWith, which also checks
        /// that styles exist.
        /// </summary>
        private void UpdateStyleWithVisibility()
        {
            if (!ViewModel.ShowStyleWith)
            {
                StyleWithContainer.Visibility = ViewStates.Gone;
                StyleWithRecycler.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Publishes the chosen style's target as a product selection for other listeners, then
        /// reports the click together with the adapter's selected index.
        /// </summary>
        protected virtual void StyleWithSelected(ProductStyle selectedStyle)
        {
            var productSelectedMessage = new ProductSelectedMessage(null, selectedStyle.Target);
            MessageHub.Current.PublishAsync(productSelectedMessage);

            var adapter = StyleWithRecycler?.GetAdapter() as ProductPageStyleWithAdapter;
            ViewModel.SendStyleWithClickedEvent(selectedStyle.Target, adapter.SelectedItemIdx);
        }

        public override void UpdateActiveColour(CustomColor colour)
        {
            base.UpdateActiveColour(colour);
            // A colour change can change favourite status, so the heart icon is refreshed.
            SetFavouritesImageIcon();
        }

        /// <summary>
        /// Disposes any existing adapter before building a new one with the given images, the
        /// fallback images, the current orientation and the logos. A tap opens the zoom screen, and
        /// an image that fails to load is removed from the view model.
        /// </summary>
        private void SetUpImagePagerAdapter(List<string> imageUrls, List<string> fallbackImageUrls = null, int position = 0)
        {
            if (ImagePagerAdapter != null)
            {
                ImagePagerAdapter.Dispose();
                ImagePager.Adapter = null;
            }

            ImagePagerAdapter = new ProductPageImagePagerAdapter(Activity, imageUrls, fallbackImageUrls, Activity.Resources.Configuration.Orientation, ViewModel.GetLogos(), false)
            {
                ImgClickAction = ImagePager_PageSelected,
                FailedImageLoadAction = ImagePager_FailedImageLoadAction
            };
            ImagePager.Adapter = ImagePagerAdapter;

            // Must be set before BuildPagerIndicators, which uses it to choose the starting page.
            currentPosition = position;

            // Removing before adding keeps a single handler even though this method runs many
            // times.
            ImagePager.PageScrolled -= ImagePager_PageScrolled;
            ImagePager.PageScrolled += ImagePager_PageScrolled;

            BuildPagerIndicators();
        }

        /// <summary>
        /// With the banner feature on, the first content that has an image URL creates the banner
        /// fragment, adds it to the container and returns. Content without a URL removes any
        /// existing banner, and otherwise the existing banner reloads. The call at LoadData is
        /// reached only with BannerView set, because every path that leaves it null returns
        /// earlier.
        /// </summary>
        private void SetupCmsAndMonetateBanners()
        {
            if (_featureService.IsFeatureActive("MonetateBanners"))
            {
                if (BannerView == null)
                {
                    if (ViewModel?.BannerContent != null)
                    {
                        if (!string.IsNullOrEmpty(ViewModel?.BannerContent?.ImageURL))
                        {
                            BannerView = new MonetateBannerFragment(false);
                            BannerView.BannerContent = ViewModel.BannerContent;
                            var transaction = ChildFragmentManager.BeginTransaction();
                            transaction.Add(Resource.Id.MonetateBannerFragmentContainer, BannerView);
                            ChildFragmentManager.CommitTransactionSafely(transaction);

                            BannerContainer.Visibility = ViewStates.Visible;

                            return;
                        }
                    }
                }

                if (ViewModel.BannerContent?.ImageURL?.IsNullOrEmpty() ?? true)
                {
                    RemoveBannerView();
                    return;
                }

                BannerView.LoadData();
                BannerContainer.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Removes the banner child fragment, clears the field so a later call can create a new
        /// one, and hides the container; it does nothing when there is no banner.
        /// </summary>
        private void RemoveBannerView()
        {
            var bannerView = BannerView;
            if (bannerView != null)
            {
                var transaction = ChildFragmentManager.BeginTransaction();
                transaction.Remove(bannerView);
                ChildFragmentManager.CommitTransactionSafely(transaction);
                BannerView = null;
                BannerContainer.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The failed page's index is passed to the view model, which removes both the zoom image
        /// and its thumbnail at that position.
        /// </summary>
        private void ImagePager_FailedImageLoadAction(int position)
        {
            ViewModel.RemoveZoomImageAndThumbnail(position);
        }

        /// <summary>
        /// Reacts only when the finger lifts, and opens the zoom screen at the highlighted image
        /// with the current URLs, thumbnails and title.
        /// </summary>
        private void ImagePager_PageSelected(object sender, View.TouchEventArgs ev)
        {
            if (ev.Event.Action == MotionEventActions.Up)
            {
                DismissActiveDialogue();
                Activity.SupportFragmentManager.BeginTransaction();
                var imageZoomPop = new ImageZoomFragment(ViewModel.ZoomImageUrls, ViewModel.ZoomImageThumbnailUrls, ActiveIndicator, ViewModel.GetCurrentItemTitle(), ViewModel.LeadProduct, null, null);
                imageZoomPop.PreviousFragment = this;
                // Hides this page from accessibility services while the zoom screen covers it.
                View.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants; // we need to hide the background
                (Activity as StartBaseActivity)?.Navigate(imageZoomPop, true, false, "ProductImageZoomFragment");
            }
        }

        /// <summary>
        /// Logical page index in left-to-right order; it is restored by SetUpImagePagerAdapter and
        /// mapped back for right-to-left in BuildPagerIndicators.
        /// </summary>
        private int currentPosition;
        private int _currentImagePagerScrollIndex = 0;

        private void ImagePager_PageScrolled(object sender, ViewPager.PageScrolledEventArgs e)
        {
            // Converts the pager position to a logical index. With right-to-left text and 5 pages,
            // pager position 0 gives 5 - 0 - 1 = 4. The event fires many times during a drag, so
            // analytics is sent only when the index actually changes.
            currentPosition = ClientSession.Current.Country.SelectedLanguage.IsRightToLeft == true ? ImagePagerAdapter.Count - e.Position - 1 : e.Position;
            if (currentPosition != _currentImagePagerScrollIndex)
            {
                _currentImagePagerScrollIndex = currentPosition;
                _analyticsService.SendEventToFirebase("PDP", "pdp_imagethumbnail", _currentImagePagerScrollIndex.ToString());
            }

            if (Indicators != null && ActiveIndicator != currentPosition)
            {
                // Direction is -1 when moving back and 1 when moving forward. For example, going
                // from dot 2 to 3 in left-to-right order gives direction 1, next view holder 4 and
                // next image 4. In right-to-left with 5 pages and pager position 1,
                // currentPosition is 3, so the current view holder is 1, the next is 1 + 1 * -1 =
                // 0 and the next image is 4.
                swipeDirection = currentPosition < ActiveIndicator ? -1 : 1;

                indexOfCurrentViewHolder = ClientSession.Current.Country.SelectedLanguage.IsRightToLeft == true ? e.Position : currentPosition;
                indexOfNextViewHolder =ClientSession.Current.Country.SelectedLanguage.IsRightToLeft == true ? e.Position + swipeDirection * -1 : currentPosition + swipeDirection;
                indexOfNextImage = currentPosition + swipeDirection;

                // Swaps the drawables and tags of the old and new dots so only one is marked
                // selected.
                Indicators[ActiveIndicator].SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.circle_grey));
                Indicators[currentPosition].SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.circle_selected));

                Indicators[ActiveIndicator].Tag = "NotSelected";
                Indicators[currentPosition].Tag = "Selected";

                ActiveIndicator = currentPosition;
            }
        }

        /// <summary>
        /// Rebuilds the dots from the current adapter: one per page, the first marked selected, and
        /// only when there are at least two pages. It then jumps to currentPosition without
        /// animation.
        /// </summary>
        protected void BuildPagerIndicators()
        {
            ImagePagerIndicator.RemoveAllViews();
            ActiveIndicator = 0;

            var parameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // SetMargins takes raw pixels, so the gap is 8 px on each side whatever the screen
            // density.
            parameters.SetMargins(8, 0, 8, 0);
            var total = ImagePagerAdapter.Count;

            if (total > 1)
            {
                ImagePagerIndicator.Visibility = ViewStates.Visible;
                Indicators = new ImageView[total];
                for (int i = 0; i < Indicators.Length; i++)
                {
                    ImageView indicatorView = new ImageView(Context);
                    if (i > 0)
                    {
                        indicatorView.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.circle_grey));
                        indicatorView.Tag = "NotSelected";
                    }
                    else
                    {
                        indicatorView.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.circle_selected));
                        indicatorView.Tag = "Selected";
                    }

                    Indicators[i] = indicatorView;
                    ImagePagerIndicator.AddView(indicatorView, parameters);
                }

                var isRightToLeft = ClientSession.Current.Country?.SelectedLanguage?.IsRightToLeft == true;
                // Maps the logical index back to a pager index. With right-to-left text, 4 pages
                // and logical index 1, the pager goes to 4 - 1 - 1 = 2.
                var startItem = isRightToLeft ? ImagePagerAdapter.Count - currentPosition - 1 : currentPosition;
                ImagePager.SetCurrentItem(startItem, false);
            }
            else
            {
                ImagePagerIndicator.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Pops the back stack at once, and any exception is swallowed, so a failed pop leaves the
        /// page where it is.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                Activity?.SupportFragmentManager?.PopBackStackImmediate();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Publishes the lead style with the last details fragment's active sub-style and colour;
        /// that fragment must exist whenever a lead style does.
        /// </summary>
        protected void LoadProductDescription()
        {
            var style = ViewModel?.LeadProductStyle;
            if (style != null)
            {
                var productSelectedMessage = new ProductDescriptionMessage(style, LastProductPageDetailsFragment.ViewModel.ActiveSubStyle, LastProductPageDetailsFragment.ViewModel.ActiveCustomColor);
                MessageHub.Current.PublishAsync(productSelectedMessage);
            }
        }

        public override void DismissActiveDialogue()
        {
            LastProductPageDetailsFragment?.DismissActiveDialogue();
        }

        public void OnAnimationEnd(Animation animation)
        {
            // The scroll view is shown on every load, but fades in only on a first load.
            LoadingSpinner.Visibility = ViewStates.Gone;
            ProductPageScrollView.Visibility = ViewStates.Visible;
            if (FromPause == false)
            {
                Animation animation1 = new AlphaAnimation(0f, 1f);
                animation1.Interpolator = new AccelerateInterpolator();
                animation1.Duration = 400;
                animation1.RepeatCount = 0;
                ProductPageScrollView.StartAnimation(animation1);
            }
        }

        public void OnAnimationRepeat(Animation animation) { }

        public void OnAnimationStart(Animation animation) { }

        /// <summary>
        /// Recommendations load only when the feature is active and the item is not a clearance
        /// item.
        /// </summary>
        public override void LoadIntellRecommmendation()
        {
            if (_featureService.IsFeatureActive("IntelRecsRibbons") && ViewModel.ClearanceItemInfoItem == null)
            {
                base.LoadIntellRecommmendation();
            }
        }

        public override void ScrollToTop()
        {
            // Scrolls to the top edge of the image pager rather than to zero.
            ProductPageScrollView.SmoothScrollTo(0, ImagePager.Top);
        }

        /// <summary>
        /// Only updates that come from the favourites list page are handled. The details fragment
        /// rechecks favourites for every option and for the colour, then the heart is redrawn on
        /// the UI thread, as the message may arrive from another thread.
        /// </summary>
        public void ShoppingListUpdatedFromFLP(ShoppingListUpdatedMessage message)
        {
            if (message.Context == SourceContextType.Flp)
            {
                LastProductPageDetailsFragment?.CheckFavouritesForAllOptions();
                LastProductPageDetailsFragment?.CheckIfFavouriteWithNoOption(LastProductPageDetailsFragment?.ViewModel.ActiveCustomColor);
                Activity.RunOnUiThread(SetFavouritesImageIcon);
            }
        }

        /// <summary>
        /// Clears old warnings first, so repeated loads do not stack duplicates, then adds one
        /// padded box for each logo of the active colour. A null chain makes the comparison false,
        /// which hides the container.
        /// </summary>
        private void UpdateLegalWarnings()
        {
            LegalwarningsContainer.RemoveAllViews();

            if (LastProductPageDetailsFragment?.ViewModel?.ActiveCustomColor?.LegalWarningLogos?.Count() > 0)
            {
                LegalwarningsContainer.Visibility = ViewStates.Visible;
                foreach (LegalWarningLogo item in LastProductPageDetailsFragment.ViewModel.ActiveCustomColor.LegalWarningLogos)
                {
                    RelativeLayout.LayoutParams parameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    FrameLayout warningContainer = new FrameLayout(Context);
                    TextViewWithCustomFont warning = new TextViewWithCustomFont(Context);

                    warningContainer.LayoutParameters = parameters;
                    warningContainer.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.product_promo);
                    // Converts 10 dips to pixels so the padding scales with screen density.
                    int padding = _pixelDipConverterProvider.GetPixelFromDips(10);
                    warningContainer.SetPadding(padding, padding, padding, padding);

                    warning.SetCustomFont("Fonts/AzoSans-Light.otf");
                    warning.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);

                    warning.LayoutParameters = parameters;
                    warning.Text = item.Description;
                    warningContainer.AddView(warning);
                    LegalwarningsContainer.AddView(warningContainer);
                }
            }
            else
            {
                LegalwarningsContainer.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The heart shows only when a favourites feature is active, the item has no set items, is
        /// not a clearance item and the last details fragment's edit type is None. A missing
        /// fragment makes that last test false and hides the icon.
        /// </summary>
        public void SetFavouritesImageIcon()
        {
            // the favourites icon is not displayed on suits
            // hide the favourites icon on clearance/wing widow items
            if (_featureService.IsAnyFavouritesFeatureActive()
                && !(ViewModel.SetItems?.Count > 0)
                && ViewModel.ClearanceItemInfoItem == null
                && LastProductPageDetailsFragment?.ViewModel?.CustomisedItemEditType == CustomisedItemEditType.None)
            {
                // Favourite status comes from the active option when one is selected, otherwise
                // from the active colour's no-option flag, and it is false when neither exists.
                // The tag and the translated description mirror that status.
                if (LastProductPageDetailsFragment?.ViewModel?.ActiveOption != null ? LastProductPageDetailsFragment.ViewModel.ActiveOption.IsFavourite :
                    LastProductPageDetailsFragment?.ViewModel?.ActiveCustomColor != null ? LastProductPageDetailsFragment?.ViewModel?.ActiveCustomColor?.IsFavouriteNoOption == true : false)
                {
                    favouritePhoneImageView.SetImageResource(Resource.Drawable.ic_heart_red);
                    favouritePhoneImageView.Tag = "IsFavourite";
                    favouritePhoneImageView.ContentDescription = "Is favourite".Translate();
                }
                else
                {
                    favouritePhoneImageView.SetImageResource(Resource.Drawable.ic_heart);
                    favouritePhoneImageView.Tag = "IsNotFavourite";
                    favouritePhoneImageView.ContentDescription = "Is not favourite".Translate();
                }
                favouritePhoneImageView.Visibility = ViewStates.Visible;
            }
            else
            {
                favouritePhoneImageView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Must run before any other member touches these views; the two recommendation headers may
        /// not be in the layout.
        /// </summary>
        private void FindViewsByIds(View view)
        {
            RootConstraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.RootConstraintLayout);
            topStickyBannerImageView = view.FindViewById<ImageView>(Resource.Id.topStickyBanner);
            ImagePager = view.FindViewById<ViewPager>(Resource.Id.ImagePager);
            ProductPageDetails = view.FindViewById<LinearLayout>(Resource.Id.product_page_details);
            StyleWithContainer = view.FindViewById<LinearLayout>(Resource.Id.StyleWithContainer);
            ProductPageScrollView = view.FindViewById<NestedScrollView>(Resource.Id.ProductPageScrollView);
            StyleWithRecycler = view.FindViewById<RecyclerView>(Resource.Id.StyleWithList);
            ImagePagerIndicator = view.FindViewById<LinearLayout>(Resource.Id.ImagePagerIndicator);
            StyleWithTextView = view.FindViewById<TextView>(Resource.Id.StyleWithText);
            LoadingSpinner = view.FindViewById<NextLoadingSpinnerViewGrey>(Resource.Id.progresspartial);
            LegalwarningsContainer = view.FindViewById<LinearLayout>(Resource.Id.LeagalWarningContainer);
            RecommendationContainer = view.FindViewById<LinearLayout>(Resource.Id.IntellRecommendation_Container);
            BannerContainer = view.FindViewById<FrameLayout>(Resource.Id.MonetateBannerFragmentContainer);
            favouritePhoneImageView = view.FindViewById<ImageView>(Resource.Id.ic_Shopping_List);
            _sideAddToBagButton = view.FindViewById<SideAddToBagButton>(Resource.Id.PdpAddToBagImageView);
            _intelRecTitleTextView = view.FindViewById<TextView>(Resource.Id.IntellRecommendationHeader);
            _browseCollectionTextView = view.FindViewById<TextView>(Resource.Id.browse_collection_text);
        }

        /// <summary>
        /// Only the heart icon is handled. It toggles the favourite for the active option number,
        /// image, option name, brand and product name, then redraws the icon at once.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.ic_Shopping_List)
            {
                _favouritesDataContext.ToggleFavourites(LastProductPageDetailsFragment.ViewModel, LastProductPageDetailsFragment.ViewModel.ActiveOption?.OptionNumber?.ToString(), ViewModel.SpreadImageUrl,
                    LastProductPageDetailsFragment?.ViewModel?.ActiveOption?.Name, ViewModel.BrandLabel, ViewModel.ProductName, null, null);
                SetFavouritesImageIcon();
            }
        }

        /// <summary>
        /// Sends one content-view event for each loaded details fragment, then disarms the flag. If
        /// the service is not yet initialised the flag stays armed, so a later call can still send
        /// the events.
        /// </summary>
        private void SendFacebookProductPageEventIfNeeded()
        {
            if (!_shouldSendFbViewedEvent || !_facebookService.IsInitialized)
            {
                return;
            }

            var allLoadedViewModels = ProductPageDetailsFragments.Select(ppdf => ppdf.ViewModel);

            foreach (var viewModel in allLoadedViewModels)
            {
                var eventData = viewModel.GetFacebookPdpEventData();
                _facebookService.SendEvent("fb_mobile_content_view", eventData);
            }

            _shouldSendFbViewedEvent = false;
        }
    }
}
