/*
 * Drives a product detail page built from SBCDataContext.Current content: an image pager with dot
 * indicators, title, price, size, delivery and banner text, an options list, a further-information
 * list with an expanding size and description header, swatch and share actions, and optional
 * recommendation ribbons. OnCreateView looks up the views and applies styles once. OnResume
 * subscribes to the data context and the session, reloads content when a first load has already
 * finished, and wires the list and CTA listeners, all of which OnPause removes again. A Content
 * change on the data context reaches SBCContentUpdated, which rebuilds the UI through
 * LoadUIComponents and removes the page spinner. Add-to-bag and order-swatch taps share two
 * spinner flags, and the session's BagUpdateInProgress turning false clears the active spinner and
 * shows the confirmation popover.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Text;
using AndroidX.Core.View;
using AndroidX.Core.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Transitions;
using AndroidX.ViewPager.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.ProductPage;
using Next.Droid.Adapters.SofasBedsChairs;
using Next.Droid.Custom;
using AlmeTix.Android;
using AlmeTix.Android.Helpers;
using Next.Droid.Fragments;
using Next.Droid.Fragments.ProductPage;
using Next.Droid.Helpers;
using Next.Droid.Platform;
using Next.Droid.Platform.Enumerations;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using Glide = Bumptech.Glide.Glide;
using TelmeZo.DataContext;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Models;
using AlmeTix.Shared.Models.Monetate;
using TelmeZo.Models.SBChairs;
using TelmeZo.ViewModels;
using TinyMessenger;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;
using Object = Java.Lang.Object;

namespace Next.Droid.Fragments.SofaBedChairs
{
    /// <summary>
    /// Implements both the list item-click and the view-click interfaces, so one OnItemClick and
    /// one OnClick method serve the lists, buttons and header of the page, each choosing its branch
    /// from the view's Id.
    /// </summary>
    public class SBCProductPageFragment : BaseViewModelFragment<SBCProductPageViewModel>, AdapterView.IOnItemClickListener, View.IOnClickListener
    {
        protected override int LayoutResource => Resource.Layout.fragment_sofa_bed_chair_product_page;
        public override bool ShouldReattachOnRotate => true;

        /// <summary>
        /// Set while an order-swatch request runs; OnClick ignores add-to-bag taps while it is
        /// true, and LaunchConfirmationPopUp uses it to decide which spinner to remove and which
        /// item number and option code go into the popover.
        /// </summary>
        private bool OrderSwatchSpinnerVisible = false;
        /// <summary>
        /// Counterpart of OrderSwatchSpinnerVisible for the add-to-bag request: it blocks swatch
        /// taps while set and is cleared by LaunchConfirmationPopUp, which then restores the CTA
        /// text.
        /// </summary>
        private bool AddToBagSpinnerVisible = false;

        /// <summary>
        /// Services are resolved from the shared container as field initialisers, so they exist
        /// before OnCreateView; GetRequiredService throws when a service is not registered, which
        /// makes constructing the fragment fail.
        /// </summary>
        private readonly IAnalyticsService _analyticsProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IFontProvider _fontProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IFontProvider>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IAndroidLabelButtonStyleApplicator _labelButtonStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidLabelButtonStyleApplicator>();
        private readonly IPixelDipConverterProvider _dipConverterProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly AlmeTix.Shared.Resources.IColorResources _colorResources = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Resources.IColorResources>();
        private readonly ITranslationProvider _translationProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly AlmeTix.Shared.Services.Interfaces.IPriceFormatter _priceFormatter = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Services.Interfaces.IPriceFormatter>();
        private readonly AlmeTix.Shared.Services.Interfaces.IFeatureService _featureService = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Services.Interfaces.IFeatureService>();
        private readonly AlmeTix.Shared.Providers.SupportProviders.Interfaces.IViewModelProvider _viewModelProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.SupportProviders.Interfaces.IViewModelProvider>();
        private readonly AlmeTix.Shared.Providers.Interfaces.IAppValueProvider _valueProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.Interfaces.IAppValueProvider>();
        private readonly IFragmentProvider _fragmentProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IFragmentProvider>();
        private readonly ITinyMessengerHub _messengerHub = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITinyMessengerHub>();

        /// <summary>
        /// True when the current imagery holds a video item; the indicator code then draws the last
        /// dot as the video dot, so it treats the video as the last pager page.
        /// </summary>
        private bool _hasVideoItem = false;
        private ImageView topStickyBannerImageView;
        private NestedScrollView nestedScrollView;
        private ConstraintLayout SBCProductPageConstraintLayout;
        private ViewPager ImagePager;
        private ProductPageImagePagerAdapter ImagePagerAdapter;
        private LinearLayout ImagePagerIndicator;
        private TextView ProductTitleTextView;
        private TextView ProductPriceTextView;
        private TextView ProductDescriptionTextView;
        private TextView ProductDeliveryTimeTextView;
        private TextView AddToBagCTA;
        private TextView shareTextView;
        private TextView dimensionsTextView;
        private TextView promoBannerTextView;
        /// <summary>
        /// Receives one generated LinearLayout per recommendation list; once it has children,
        /// SetupIntelRecsRibbons returns early, so ribbons are added once per view.
        /// </summary>
        private LinearLayout RecommendationContainer { get; set; }

        /// <summary>
        /// Tracks whether the size and description header is expanded; OnClick flips it on each
        /// header tap and OnConfigurationChanged sets it back to false.
        /// </summary>
        private bool SizeAndDescriptionVisible;
        /// <summary>
        /// Becomes true on the first Content change event; until then OnResume does not reload
        /// content and SBCContentUpdated sends the page-view tracking call, which therefore happens
        /// once per fragment.
        /// </summary>
        private bool InitLoadComplete { get; set; }
        private ImageView ChevronImageView;
        private ConstraintLayout InformationConstraintLayout;
        private TextView HeightLabelTextView;
        private TextView WidthLabelTextView;
        private TextView DepthLabelTextView;
        private TextView DimensionsTextView;
        private TextView HeightTextView;
        private TextView WidthTextView;
        private TextView DepthTextView;
        private TextView SizeAndDescriptionTextView;
        private ImageView SizeAndDescriptionImageView;
        private TextView SbcSizeAndDescriptionTitleTextView;
        /// <summary>
        /// Header view inflated from its own layout and kept Gone; its child views are looked up in
        /// SetupViewReferencesForHeaderView and then styled and filled like the page's own views.
        /// </summary>
        private View SBCContainerView;
        private View _optionsSpacer;
        private View _dimensionsSpacer;
        private View _descriptionSpacer;
        private View _listSpacer;
        private View AddToBagFineTopBorder;
        private View AddToBagBackgroundView;
        private ListView OptionsPaneListView;
        private ListView FurtherInfoPaneListView;
        /// <summary>
        /// Created once with an empty list and refilled in place by
        /// CreateFurtherInfoOptionsPaneAdapter, whereas the options list gets a new adapter on each
        /// load.
        /// </summary>
        private TextIconListViewAdapter furtherInfoAdapter;

        public SBCProductPageFragment()
        {
            AnimationResource = Resource.Animation.next_push;
            ExitAnimationResource = Resource.Animation.next_pop;
        }

        private bool FromPause;
        /// <summary>
        /// Index of the pager page whose dot is drawn as active; BuildPagerIndicators resets it to
        /// 0, the scroll handler moves it, and the tap handler passes it to the zoom screen as the
        /// starting image.
        /// </summary>
        private int ActiveIndicator;
        /// <summary>
        /// One dot view per pager page, allocated only when the pager has two or more pages; while
        /// it is null, ImagePager_PageScrolled does nothing.
        /// </summary>
        private ImageView[] Indicators;
        private ImageView SwatchImageViewAsync;
        private TextView OrderSwatchTextView;
        private ConstraintLayout OrderSwatchView;
        private LinearLayout ShareContainer;
        /// <summary>
        /// Host activity cast once here; UpdateAddToBagCTA posts the CTA text through it with
        /// RunOnUiThread, so the page expects a StartBaseActivity host.
        /// </summary>
        private StartBaseActivity parentAc;
        /// <summary>
        /// Replaced by a new helper each time a bag update finishes, rather than reused between
        /// requests.
        /// </summary>
        private AddToBagPopoverHelper popoverHelper;

        /// <summary>
        /// Takes the root view from the base implementation and looks up each child view once so
        /// later methods can use the fields directly; ApplyStyles has to run last because it styles
        /// the page views and the header views found by SetupViewReferencesForHeaderView.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            parentAc = Activity as StartBaseActivity;
            ToolbarController?.ToggleToolbarScrolling(true);

            // Header Image
            topStickyBannerImageView = view.FindViewById<ImageView>(Resource.Id.include_top_banner_image_view);
            //Nested Scrollview
            nestedScrollView = view.FindViewById<NestedScrollView>(Resource.Id.container_nested_scrollview);
            nestedScrollView.SmoothScrollingEnabled = true;

            // Main complete container
            SBCProductPageConstraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.sbc_product_page);

            // Product Images
            ImagePager = view.FindViewById<ViewPager>(Resource.Id.view_pager);
            // With a limit of 20 pages kept on each side of the current one, a gallery of 21 or
            // fewer pages keeps every page alive from any position.
            ImagePager.OffscreenPageLimit = 20; // prevent reloading images on swipe right/left
            ImagePagerIndicator = view.FindViewById<LinearLayout>(Resource.Id.pager_indicator);

            ProductTitleTextView = view.FindViewById<TextView>(Resource.Id.sbc_title);
            ProductPriceTextView = view.FindViewById<TextView>(Resource.Id.sbc_option_price);
            ProductDescriptionTextView = view.FindViewById<TextView>(Resource.Id.sbc_option_size);
            ProductDeliveryTimeTextView = view.FindViewById<TextView>(Resource.Id.sbc_option_delivery);

            AddToBagCTA = view.FindViewById<TextView>(Resource.Id.cta_add_to_bag);
            OptionsPaneListView = view.FindViewById<ListView>(Resource.Id.options_pane_listview);
            FurtherInfoPaneListView = view.FindViewById<ListView>(Resource.Id.sbc_options_listview);
            dimensionsTextView = view.FindViewById<TextView>(Resource.Id.dimensions_banner_textview);
            promoBannerTextView = view.FindViewById<TextView>(Resource.Id.promo_banner_textview);

            // The list view is passed as parent only for layout parameters; attachToRoot false
            // keeps the inflated header out of the list at inflation time.
            SBCContainerView = LayoutInflater.Inflate(Resource.Layout.sbc_view_expanding_description_layout, FurtherInfoPaneListView, false);
            SBCContainerView.Visibility = ViewStates.Gone;
            // Must come before ApplyStyles below, which styles the header's text views found here.
            SetupViewReferencesForHeaderView(SBCContainerView);
            // Bound once here with no rows; later loads change its items instead of replacing the
            // adapter.
            furtherInfoAdapter = new TextIconListViewAdapter(Context, new List<IListViewItem>());
            FurtherInfoPaneListView.Adapter = furtherInfoAdapter;

            shareTextView = view.FindViewById<TextView>(Resource.Id.share_pane_text_view);
            SwatchImageViewAsync = view.FindViewById<ImageView>(Resource.Id.swatch_image_view);
            OrderSwatchTextView = view.FindViewById<TextView>(Resource.Id.order_swatch_text_view);
            OrderSwatchView = view.FindViewById<ConstraintLayout>(Resource.Id.order_swatch_container);
            ShareContainer = view.FindViewById<LinearLayout>(Resource.Id.share_container);
            _optionsSpacer = view.FindViewById<View>(Resource.Id.sbc_options_spacer);
            _dimensionsSpacer = view.FindViewById<View>(Resource.Id.dimensions_spacer);
            _descriptionSpacer = view.FindViewById<View>(Resource.Id.description_spacer);
            _listSpacer = view.FindViewById<View>(Resource.Id.sbc_list_spacer);
            AddToBagFineTopBorder = view.FindViewById<View>(Resource.Id.cta_fine_border_view);
            AddToBagBackgroundView = view.FindViewById<View>(Resource.Id.cta_primary_button_view);
            shareTextView.Text = _translationProvider.Translate("Share Item");
            OrderSwatchTextView.Text = _translationProvider.Translate("Order FREE Swatch");

            RecommendationContainer = view.FindViewById<LinearLayout>(Resource.Id.recs_ribbon_container);

            // Swatch and share containers get this fragment as click listener once, here; unlike
            // the list and CTA listeners they are not cleared in OnPause.
            SetupSocialPaneViews();

            // The centred loading spinner stays until SBCContentUpdated removes it on a Content
            // change.
            SBCProductPageConstraintLayout.AddNextLoadingSpinnerInCentre();
            HidePrimaryNavigation = true;

            ApplyStyles();

            return view;
        }

        /// <summary>
        /// Subscribes before any reload so the Content change raised by UpdateContentWithURL
        /// reaches SBCContentUpdated; each event handler and listener attached here is detached in
        /// OnPause, keeping the pair balanced across pauses.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            SBCDataContext.Current.PropertyChanged += SBCContentUpdated;
            ClientSession.Current.CurrentSession.PropertyChanged += LaunchConfirmationPopUp;

            // Only after the first load has finished, as when the page comes back into view, the
            // content is fetched again from its current URL with both filter URLs cleared first.
            if(InitLoadComplete)
            {
                SBCDataContext.Current.Content.AvailabilityFilterUrl = null; //When product page is reloaded(theRetryFragment),the url has been changed to one missing the colour option thats needed.
                SBCDataContext.Current.Content.SortFilterUrl = null;//When product page is reloaded,the url has changed to one missing the swatch code
                await SBCDataContext.Current.UpdateContentWithURL(SBCDataContext.Current?.Content?.CurrentUrl);
            }

            // When content already exists the UI is built right away instead of waiting for a
            // change event, which covers content that was loaded before this fragment subscribed.
            if (SBCDataContext.Current.Content != null)
            {
                LoadUIComponents();
                SetSwatchImageView();
            }

            OptionsPaneListView.OnItemClickListener = this;
            AddToBagCTA.SetOnClickListener(this);
            FurtherInfoPaneListView.OnItemClickListener = this;

            // With the CheckOut feature the top banner is hidden; without it a banner image is
            // loaded into the top view with a listener whose success action does nothing.
            if (ClientSession.Current.FeatureIncluded("CheckOut"))
            {
                topStickyBannerImageView.Visibility = ViewStates.Gone;
            }
            else
            {
                var listener = new GenericGlideRequestListener();
                listener.SuccesAction = () => { };
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load("https://cdn.shop.example/Common/Items/Default/Default/apps/BrowseOnly.png").Listener(listener)
                    .Into(topStickyBannerImageView);
            }
        }

        /// <summary>
        /// Mirrors OnResume: both property-changed handlers are removed and the three listeners are
        /// cleared, so a paused page neither reacts to content or bag changes nor accepts those
        /// taps.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            FromPause = true;
            SBCDataContext.Current.PropertyChanged -= SBCContentUpdated;
            ClientSession.Current.CurrentSession.PropertyChanged -= LaunchConfirmationPopUp;
            OptionsPaneListView.OnItemClickListener = null;
            AddToBagCTA.SetOnClickListener(null);
            FurtherInfoPaneListView.OnItemClickListener = null;
        }

        /// <summary>
        /// Removes the toolbar title text when the page stops.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            ToolbarController?.RemoveToolbarTitleText();
        }
       
        /// <summary>
        /// Mixes named styles looked up by key with inline LabelControlStyle objects; the header
        /// labels and values share one regular size-14 style while the header title uses the bold
        /// font at the same size.
        /// </summary>
        private void ApplyStyles()
        {
            _labelStyleApplicator.ApplyStyle(ProductTitleTextView, "SBCTitleLabel");
            _labelStyleApplicator.ApplyStyle(ProductPriceTextView, "SBCTitleLabel");
            _labelStyleApplicator.ApplyStyle(ProductDescriptionTextView, "SBCSubtitleLabel");
            _labelStyleApplicator.ApplyStyle(ProductDeliveryTimeTextView, "SBCDeliveryLabel");
            _labelStyleApplicator.ApplyStyle(dimensionsTextView, "SBCDimensionsBannerLabel");
            _labelStyleApplicator.ApplyStyle(promoBannerTextView, "SBCDimensionsBannerLabel");
            // The options list dividers and the options and list spacers use the action border
            // colour, while the further-info dividers and the dimensions and description spacers
            // use the other divider colour, each divider 1 dip high.
            OptionsPaneListView.Divider = new ColorDrawable(_colorResources.ActionEnabledBorderColor.ToAndroid());
            OptionsPaneListView.DividerHeight = _dipConverterProvider.GetPixelFromDips(1);

            FurtherInfoPaneListView.SetHeaderDividersEnabled(true);
           
            FurtherInfoPaneListView.Divider = new ColorDrawable(_colorResources.OtherDividerColor.ToAndroid());
            FurtherInfoPaneListView.DividerHeight = _dipConverterProvider.GetPixelFromDips(1);

            _optionsSpacer.SetBackgroundColor(_colorResources.ActionEnabledBorderColor.ToAndroid());
            _dimensionsSpacer.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            _descriptionSpacer.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            _listSpacer.SetBackgroundColor(_colorResources.ActionEnabledBorderColor.ToAndroid());
            _labelStyleApplicator.ApplyStyle(shareTextView, "SBCShareLabel");
            _labelStyleApplicator.ApplyStyle(OrderSwatchTextView, "SBCOrderSwatchLabel");
            _labelStyleApplicator.ApplyStyle(SbcSizeAndDescriptionTitleTextView, new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Bold), 14, textColor: _colorResources.TextPrimaryColor));
            var sbcSizeDescriptionStyle = new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14, textColor: _colorResources.TextPrimaryColor);
            _labelStyleApplicator.ApplyStyle(DimensionsTextView, sbcSizeDescriptionStyle);
            _labelStyleApplicator.ApplyStyle(HeightLabelTextView, sbcSizeDescriptionStyle);
            _labelStyleApplicator.ApplyStyle(WidthLabelTextView, sbcSizeDescriptionStyle);
            _labelStyleApplicator.ApplyStyle(DepthLabelTextView, sbcSizeDescriptionStyle);
            _labelStyleApplicator.ApplyStyle(HeightTextView, sbcSizeDescriptionStyle);
            _labelStyleApplicator.ApplyStyle(WidthTextView, sbcSizeDescriptionStyle);
            _labelStyleApplicator.ApplyStyle(DepthTextView, sbcSizeDescriptionStyle);
            _labelStyleApplicator.ApplyStyle(SizeAndDescriptionTextView, sbcSizeDescriptionStyle);
            AddToBagFineTopBorder.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            _labelButtonStyleApplicator.ApplyStyle(AddToBagCTA, "PrimaryPushButton");
        }

        /// <summary>
        /// Ignores every property except Content. The first Content change sends the page-view
        /// tracking call and marks the initial load complete, so later resumes reload the content
        /// instead of waiting for it.
        /// </summary>
        public void SBCContentUpdated(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SBCDataContext.Current.Content))
            {
                if (!InitLoadComplete)
                {
                    SBCDataContext.Current.TrackViewPDP();
                }
                InitLoadComplete = true;

                // Counts video items in the imagery; when the imagery list is null the lifted
                // comparison null > 0 is false, so the flag becomes false, and for two images plus
                // one video the count 1 > 0 sets it true.
                _hasVideoItem = SBCDataContext.Current?.Content?.PrimaryImagery?.Where(x => x.IsVideo).Count() > 0;

                // Has to follow the video flag above, because BuildPagerIndicators inside
                // LoadUIComponents reads it when drawing the last dot.
                LoadUIComponents();
                SetSwatchImageView();
                SBCProductPageConstraintLayout.RemoveNextLoadingSpinner();
            }
        }

        /// <summary>
        /// Acts when the session's BagUpdateInProgress flag changes to false, that is when a bag
        /// request has finished; the two spinner flags tell which request it was, and each branch
        /// clears its flag and spinner before showing the popover.
        /// </summary>
        private void LaunchConfirmationPopUp(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ClientSession.Current.CurrentSession.BagUpdateInProgress) && !ClientSession.Current.CurrentSession.BagUpdateInProgress)
            {
                popoverHelper = new AddToBagPopoverHelper(this);

                if (OrderSwatchSpinnerVisible)
                {
                    OrderSwatchSpinnerVisible = false;
                    OrderSwatchView.RemoveNextLoadingSpinner();
                    // The swatch popover uses the swatch item number and swatch option code, not
                    // the product's own item number.
                    popoverHelper?.ShowPopover(SBCDataContext.Current?.Content?.SelectedItem?.SwatchItemNumber.ToString(), SBCDataContext.Current?.Content?.SelectedItem?.SwatchOptionCode);
                }

                if (AddToBagSpinnerVisible)
                {
                    AddToBagSpinnerVisible = false;
                    // Restores the CTA label that OnClick blanked to show the spinner.
                    UpdateAddToBagCTA();
                    SBCProductPageConstraintLayout.RemoveNextLoadingSpinner();
                    popoverHelper?.ShowPopover(SBCDataContext.Current?.Content?.SelectedItem?.ItemNumber, SBCDataContext.Current?.Content?.SelectedItem?.OptionCode);
                }
            }

        }

        /// <summary>
        /// Handles touch events from image pages and acts only on the finger-up action, so one tap
        /// opens the zoom screen once instead of on every move event. Video items are filtered out
        /// first, so the full-size and thumbnail URL lists line up index by index.
        /// </summary>
        private void ImagePager_PageSelected(object sender, View.TouchEventArgs ev) // Single Click
        {
            if (ev.Event.Action == MotionEventActions.Up)
            {
                Activity.SupportFragmentManager.BeginTransaction();
                var imageCollection = SBCDataContext.Current?.Content?.PrimaryImagery?.Where(img => !img.IsVideo);
                var fragment = new ImageZoomFragment(imageUrls: imageCollection?.Select(img => ViewModel.ConstructImageUrl(img, ValidImageType.full)).ToList(),
                                                     thumbnails: imageCollection?.Select(img => ViewModel.ConstructImageUrl(img, ValidImageType.thumb)).ToList(),
                                                     imagePosition: ActiveIndicator, title: ProductTitleTextView.Text = SBCDataContext.Current.Content.StyleTitle,
                                                     itemNumber: SBCDataContext.Current.Content.SelectedItem.ItemNumber, null, null, true);
                ((StartBaseActivity)Activity)?.Navigate(fragment, true, false, "ProductImageZoomFragment", true);
                // The thumbnail analytics event carries the tapped page index as text.
                _analyticsProvider.SendEventToFirebase("PDP", "pdp_imagethumbnail", ActiveIndicator.ToString());
            }
        }

        /// <summary>
        /// Publishes a launch-video message carrying the item's video URL; imagery that is null or
        /// has no video URL publishes nothing.
        /// </summary>
        protected void ViewHolderAction_VideoPlayButtonClicked(ItemImagery itemImagery)
        {
            if (itemImagery != null && itemImagery.VideoUrl != null)
            {
                _messengerHub.PublishAsync(new AlmeTix.Shared.VideoInApp.LaunchVideoMessage(itemImagery.VideoUrl));
            }
        }

        /// <summary>
        /// PageScrolled fires repeatedly while dragging, so the analytics event is sent only when
        /// the reported position differs from the active dot. The old dot is reset before the new
        /// one is marked; with four pages and a video, moving from page 3 to page 2 redraws dot 3
        /// as the inactive video dot and dot 2 as the active plain dot.
        /// </summary>
        private void ImagePager_PageScrolled(object sender, ViewPager.PageScrolledEventArgs e)
        {
            if (Indicators != null)
            {
                if (ActiveIndicator != e.Position)
                {
                    _analyticsProvider.SendEventToFirebase("PDP", "pdp_imagethumbnail", e.Position.ToString());
                }

                if(_hasVideoItem && ActiveIndicator == Indicators.Length - 1)
                    Indicators[ActiveIndicator].SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.pdp_video_dot));
                else
                    Indicators[ActiveIndicator].SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.banner_indicator_inactive));

                if (_hasVideoItem && e.Position == Indicators.Length - 1) // Picks up on last one and if has video 
                    Indicators[e.Position].SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.pdp_video_active_dot));
                else
                    Indicators[e.Position].SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.banner_indicator_active));

                // Updated last so the reset above still targets the previously active dot.
                ActiveIndicator = e.Position;

            }
        }

        /// <summary>
        /// Only the expansion flag is reset; the header's layout parameters stay as they were, so
        /// the next header tap takes the expand branch.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            SizeAndDescriptionVisible = false;
        }

        private void SetupSocialPaneViews()
        {
            OrderSwatchView.SetOnClickListener(this);
            ShareContainer.SetOnClickListener(this);
        }

        /// <summary>
        /// Looks up the views inside the inflated header rather than the fragment root, calls
        /// Translate on the static labels, and makes both the title and the chevron toggle the
        /// expansion through OnClick.
        /// </summary>
        private void SetupViewReferencesForHeaderView(View sbcContainerView)
        {
            InformationConstraintLayout = sbcContainerView.FindViewById<ConstraintLayout>(Resource.Id.size_and_description_constraintlayout);
            ChevronImageView = sbcContainerView.FindViewById<ImageView>(Resource.Id.sbc_chevron_imageview);
            DimensionsTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_dimensions);
            HeightLabelTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_height_label);
            WidthLabelTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_width_label);
            DepthLabelTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_depth_label);
            HeightTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_height_textview);
            WidthTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_width_textview);
            DepthTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_depth_textview);
            SizeAndDescriptionTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.size_and_description_textview);
            SizeAndDescriptionImageView = sbcContainerView.FindViewById<ImageView>(Resource.Id.sbc_image_view);
            SbcSizeAndDescriptionTitleTextView = sbcContainerView.FindViewById<TextView>(Resource.Id.sbc_size_and_desc_title_textview);
           
            HeightLabelTextView.Translate();
            WidthLabelTextView.Translate();
            DepthLabelTextView.Translate();
            DimensionsTextView.Translate();
            SizeAndDescriptionTextView.Translate();

            // Null-conditional, so a header layout lacking either view just gets no toggle from
            // it.
            SbcSizeAndDescriptionTitleTextView?.SetOnClickListener(this);
            ChevronImageView?.SetOnClickListener(this);
        }

        /// <summary>
        /// Builds one row per option, pairing each option with its index so the view model can pick
        /// that option's image; row positions match option indexes, which OnItemClick stores as
        /// SelectedOptionIndex.
        /// </summary>
        private void CreateOptionsPaneAdapter()
        {
            var optionsItems = new List<IListViewItem>();

            var options = SBCDataContext.Current?.Content.Options?.Select((cellOption, index) => (cellOption, index));
            foreach (var (cellOption, index) in options)
            {
                var imageUrl = ViewModel.GetOptionImageUrl(cellOption.DisplayTitle, index);
                var optionTitle = ViewModel.GetOptionTitle(cellOption.DisplayTitle);
                optionsItems.Add(new SBCOptionItem(optionTitle, cellOption.CurrentSelection, imageUrl, false, _labelStyleApplicator, _translationProvider));
            }

            OptionsPaneListView.Adapter = new TextIconListViewAdapter(Context, optionsItems);
        }

        /// <summary>
        /// Refreshes the header values first, then lists one row per content page with just the
        /// page title; row order follows SbcContentPages, which OnItemClick relies on when it calls
        /// ElementAt with the tapped position.
        /// </summary>
        private void CreateFurtherInfoOptionsPaneAdapter()
        {
            UpdateSizeAndDescriptionHeaderView();
            var furtherOptionItems = new List<IListViewItem>();

            _valueProvider.SbcContentPages.ToList().ForEach(x => 
                {
                    furtherOptionItems.Add(new SBCOptionItem(string.Empty, x.PageTitle, string.Empty, true, _labelStyleApplicator, _translationProvider));
                }
            );

            // Clear, AddAll and NotifyDataSetChanged reuse the adapter bound in OnCreateView, so
            // the list keeps one adapter while its rows change.
            furtherInfoAdapter.Clear();
            furtherInfoAdapter.AddAll(furtherOptionItems);
            furtherInfoAdapter.NotifyDataSetChanged();

        }

        /// <summary>
        /// Clears old dots and resets ActiveIndicator to 0 to match the new adapter, which starts
        /// on its first page. Dots are built only for two or more pages: three images and a video
        /// give four dots, with dot 0 active, dots 1 and 2 inactive and dot 3 the video dot.
        /// </summary>
        protected void BuildPagerIndicators()
        {
            ImagePagerIndicator.RemoveAllViews();
            ActiveIndicator = 0;
            LinearLayout.LayoutParams layoutparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            // These margins are raw pixel values passed straight to the layout parameters, not
            // converted from dips.
            layoutparams.SetMargins(8, 6, 8, 6);
            var count = ImagePagerAdapter.Count;

            if (count > 1)
            {
                Indicators = new ImageView[count];

                for (int i = 0; i < Indicators.Length; i++)
                {
                    ImageView img = new ImageView(Context);

                    if (i > 0)
                    {
                        if (_hasVideoItem && i == Indicators.Length - 1)
                            img.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.pdp_video_dot));
                        else
                            img.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.banner_indicator_inactive));
                    }
                    else
                        img.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.banner_indicator_active));

                    Indicators[i] = img;
                    ImagePagerIndicator.AddView(img, layoutparams);
                }
            }
        }

        /// <summary>
        /// Rebuilds the page from the current Content each call: a new pager adapter and dots, text
        /// fields, banners, the CTA, both lists and, with the feature active, the recommendation
        /// ribbons. Any exception, including one from the awaited recommendation load, is caught
        /// and closes the page with a back press; being async void, callers do not wait for it.
        /// </summary>
        protected async void LoadUIComponents()
        {
            try
            {
                // The adapter gets the current orientation, the video-button callback and, through
                // ImgClickAction, the tap handler that opens the zoom screen.
                ImagePagerAdapter = new ProductPageImagePagerAdapter(Context, SBCDataContext.Current?.Content?.PrimaryImagery, Activity.Resources.Configuration.Orientation, ViewHolderAction_VideoPlayButtonClicked, true) { ImgClickAction = ImagePager_PageSelected };
                ImagePager.Adapter = ImagePagerAdapter;
                ImagePager.PageScrolled += ImagePager_PageScrolled;
                BuildPagerIndicators();

                ProductTitleTextView.Text = SBCDataContext.Current.Content.StyleTitle;
                Title = SBCDataContext.Current.Content.StyleTitle;
                UpdateToolbar(Title);
                ProductDescriptionTextView.Text = SBCDataContext.Current.Content.SelectedItem.Size;
                // The price goes to the formatter as a string; a missing selected item passes
                // null.
                ProductPriceTextView.Text = _priceFormatter.FormatPrice(SBCDataContext.Current?.Content?.SelectedItem?.Price.ToString(), false);
                // Delivery text is the translated word, a space and the description, so a
                // description of "3 weeks" shows "in 3 weeks".
                ProductDeliveryTimeTextView.Text = _translationProvider.Translate("in") + " " + SBCDataContext.Current.Content.SelectedItem.DeliveryDesc;
                promoBannerTextView.TextFormatted = AndroidX.Core.Text.HtmlCompat.FromHtml("<b>"+ _translationProvider.Translate("Save 10%:") + "</b> " + _translationProvider.Translate("When you buy 2 or more items priced £150 or above*"), HtmlCompat.FromHtmlModeCompact);
                var sbcItem = SBCDataContext.Current.Content.SelectedItem;
                // Built as HTML so only the label is bold; width 200, depth 95 and height 80 give
                // "Dimensions: W200 x D95 x H80cm".
                dimensionsTextView.TextFormatted =AndroidX.Core.Text.HtmlCompat.FromHtml("<b>" + _translationProvider.Translate("Dimensions") + ": </b> W" + sbcItem.Width + " x D" + sbcItem.Depth + " x H" + sbcItem.Height + "cm", HtmlCompat.FromHtmlModeCompact);
                UpdateAddToBagCTA();
                CreateOptionsPaneAdapter();

                // Further info header with size and description
                CreateFurtherInfoOptionsPaneAdapter();
                // The recommendation content is awaited before the ribbons are built, so
                // SetupIntelRecsRibbons sees the loaded items; an empty item number is sent when
                // no item is selected.
                if (_featureService.IsFeatureActive("IntelRecsRibbons"))
                {
                    await ViewModel.LoadMonetateContentAsync(SBCDataContext.Current?.Content?.SelectedItem.ItemNumber ?? string.Empty, MonetatePageType.PDP);
                    SetupIntelRecsRibbons();
                }
            }
            catch (Exception)
            {
                Activity?.OnBackPressed();
            }
        }

        /// <summary>
        /// Formats the price, removes the spaces around a range dash and posts the label to the UI
        /// thread, so a formatted "£100 - £120" becomes "Add To Bag (£100-£120)". The CTA and
        /// swatch container are enabled at full opacity with the CheckOut feature and disabled at
        /// half opacity without it.
        /// </summary>
        private void UpdateAddToBagCTA()
        {
            var formatPrice = _priceFormatter.FormatPrice(SBCDataContext.Current?.Content?.SelectedItem?.Price.ToString(), false);
            formatPrice = formatPrice.Replace(" - ", "-");
            var addToBagTitle = $"{"Add To Bag".Translate()} ({formatPrice})";
            
            parentAc.RunOnUiThread(() =>
            {
                AddToBagCTA.Text = addToBagTitle;
            });

            if (ClientSession.Current.FeatureIncluded("CheckOut"))
            {
                AddToBagCTA.Enabled = true;
                AddToBagCTA.Alpha = 1;

                OrderSwatchView.Enabled = true;
                OrderSwatchView.Alpha = 1;
            }
            else
            {
                AddToBagCTA.Enabled = false;
                AddToBagCTA.Alpha = 0.5f;

                OrderSwatchView.Enabled = false;
                OrderSwatchView.Alpha = 0.5f;
            }
        }

        /// <summary>
        /// Fills the expanded header: each measurement is followed by "cm", so a height of 80 shows
        /// "80cm" and a missing value shows just "cm". The description falls back to an empty
        /// string, and the dimension diagram is loaded with Glide.
        /// </summary>
        private void UpdateSizeAndDescriptionHeaderView()
        {

            HeightTextView.Text = $"{SBCDataContext.Current?.Content?.SelectedItem?.Height}cm" ?? "Not found";
            WidthTextView.Text = $"{SBCDataContext.Current?.Content?.SelectedItem?.Width}cm" ?? "Not found";
            DepthTextView.Text = $"{SBCDataContext.Current?.Content?.SelectedItem?.Depth}cm" ?? "Not found";
            SizeAndDescriptionTextView.Text = SBCDataContext.Current?.Content?.SelectedItem?.Description ?? "";
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(SBCDataContext.Current.Content?.Properties?.fileSofaDimensions).Into(SizeAndDescriptionImageView);
        }

        /// <summary>
        /// Looks up the imagery entry keyed SideTabSwatchImage and loads its thumbnail into the
        /// swatch view; when no entry matches, an empty URL is passed to Glide.
        /// </summary>
        private void SetSwatchImageView()
        {
            var img = SBCDataContext.Current?.Content?.ItemImagery.Find(x => x.Key == "SideTabSwatchImage");

            var url = img?.ImageThumb ?? "";

            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(url).Into(SwatchImageViewAsync);
        }

        /// <summary>
        /// Picks the branch from the list's Id. An options row stores the tapped index on the data
        /// context, publishes it and logs the option title in lower case with an "open" action; a
        /// further-info row takes the content page at the same position, has the view model load
        /// its content and publishes the loaded page.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (parent.Id == Resource.Id.options_pane_listview)
            {
                SBCDataContext.Current.SelectedOptionIndex = position;
                MessageHub.Current.Publish(new SBCOptionSelectedMessage(position));
                var map = new Dictionary<object, object>();
                map.Add("sofa_option", SBCDataContext.Current.SelectedOptionData.DisplayTitle.ToLower());
                map.Add("sofa_action", "open");
                _analyticsProvider.SendEventToFirebase("PDP", map);
            }
            else if (parent.Id == Resource.Id.sbc_options_listview)
            {
                var page = _valueProvider.SbcContentPages.ElementAt(position);
                page = ViewModel.LoadPageContent(page);
                MessageHub.Current.Publish(new SBCFurtherOptionSelectedMessage { SelectedPage = page });
                _analyticsProvider.SendEventToFirebase("PDP", "pdp_button", page.PageTitle);
            }
        }

        /// <summary>
        /// Picks the branch from the tapped view's Id. Add-to-bag and order-swatch each check the
        /// other's spinner flag, so while one request runs the other tap is ignored; the flag set
        /// here is cleared by LaunchConfirmationPopUp once the session reports the bag update
        /// finished.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.cta_add_to_bag)
            {
                if (!OrderSwatchSpinnerVisible)
                {
                    AddToBagSpinnerVisible = true;
                    // The CTA text is blanked so the white spinner centred on the button can be
                    // seen; UpdateAddToBagCTA restores it later.
                    AddToBagCTA.Text = "";

                    SBCProductPageConstraintLayout.AddNextLoadingSpinnerConstrainToCenterOf(AddToBagCTA, NextLoadingSpinnerType.White);
                    SBCDataContext.Current.AddToBag();
                }
                return;
            }
            else if (v.Id == Resource.Id.sbc_chevron_imageview || v.Id == Resource.Id.sbc_size_and_desc_title_textview)
            {
                // The transition animates the header's height change: collapsing fixes the header
                // at 54 dips, expanding lets it wrap its content, and the chevron turns to -180 or
                // back to 0 over the same duration the transition uses.
                var changeBounds = new AutoTransition();

                if (SizeAndDescriptionVisible)
                {
                    ChevronImageView.Animate().Rotation(0).SetDuration(Resources.GetInteger(Resource.Integer.shop_by_category_launch_chevron_animation_end_delay)).Start();
                    changeBounds.SetDuration(Resources.GetInteger(Resource.Integer.shop_by_category_launch_chevron_animation_end_delay));
                    TransitionManager.BeginDelayedTransition(FurtherInfoPaneListView, changeBounds);

                    InformationConstraintLayout.LayoutParameters = new ConstraintLayout.LayoutParams(ConstraintLayout.LayoutParams.MatchParent, _dipConverterProvider.GetPixelFromDips(54));
                    SizeAndDescriptionVisible = false;
                }
                else
                {
                    ChevronImageView.Animate().Rotation(-180).SetDuration(Resources.GetInteger(Resource.Integer.shop_by_category_launch_chevron_animation_start_delay)).Start();
                    changeBounds.SetDuration(Resources.GetInteger(Resource.Integer.shop_by_category_launch_chevron_animation_start_delay));
                    TransitionManager.BeginDelayedTransition(InformationConstraintLayout, changeBounds);

                    InformationConstraintLayout.LayoutParameters = new ConstraintLayout.LayoutParams(ConstraintLayout.LayoutParams.MatchParent, ConstraintLayout.LayoutParams.WrapContent);
                    SizeAndDescriptionVisible = true;
                    // The analytics event is sent only on expand, labelled with the header title
                    // text.
                    _analyticsProvider.SendEventToFirebase("PDP", "pdp_button", SbcSizeAndDescriptionTitleTextView.Text);
                }

                return;
            }
            else if (v.Id == Resource.Id.order_swatch_container)
            {
                // Ignored while an add-to-bag request shows its spinner, matching the check in the
                // add-to-bag branch.
                if (!AddToBagSpinnerVisible)
                {
                    OrderSwatchSpinnerVisible = true;

                    OrderSwatchView.AddNextLoadingSpinnerInCentre();

                    SBCDataContext.Current.OrderSwatch();
                }
            }
            else if (v.Id == Resource.Id.share_container)
            {
                _analyticsProvider.SendEventToFirebase("PDP", "pdp_button", "share");
                var itemNumber = SBCDataContext.Current?.Content?.SelectedItem?.ItemNumber ?? "";
                // Rewrites "/sofa-chairs" to "/sofas-chairs" in the page URL and prefixes the web
                // root, so "shop/sofa-chairs/x" becomes the root followed by
                // "/shop/sofas-chairs/x".
                var pdpUrl = (SBCDataContext.Current?.Content?.CurrentUrl ?? "").Replace("/sofa-chairs", "/sofas-chairs");
                var shareUrl = UrlHelper.WebUrlRoot + "/" + pdpUrl;
                AppViewModelBase.ShareUrl(itemNumber, shareUrl);
            }
        }

        /// <summary>
        /// Adds one host LinearLayout per recommendation list to the container and one
        /// recommendation fragment into each host, all in a single fragment transaction. Each host
        /// gets a generated Id so the transaction can target it, and each fragment is tagged with
        /// the list's component name plus "_pdp".
        /// </summary>
        private void SetupIntelRecsRibbons()
        {
            // Returns when nothing was loaded or ribbons already exist, so repeated
            // LoadUIComponents calls do not stack duplicate ribbons.
            if (ViewModel.IntelRecsItems == null || RecommendationContainer.ChildCount > 0)
            {
                return;
            }

            var tagsList = new List<string>();
            var transaction = ParentFragmentManager.BeginTransaction();

            foreach (MonetateRecommendationList rec in ViewModel?.IntelRecsItems)
            {
                // Each ribbon spans the container's width and takes its height in dips from the
                // app value provider, converted to pixels; descendant focus is blocked so the
                // ribbon's children do not take focus.
                var recsRibbon = new LinearLayout(Context)
                {
                    Id = View.GenerateViewId(),
                    LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, _dipConverterProvider.GetPixelFromDips(_valueProvider.GetIntelRecsRibbonHeight()), 1f),
                    DescendantFocusability = DescendantFocusability.BlockDescendants,
                };

                tagsList.Add(rec.Title.component + "_pdp");
                RecommendationContainer.AddView(recsRibbon);

                var viewModel = _viewModelProvider.CreateViewModel<AlmeTix.Shared.IntelligentRecommendations.RecommendationViewModel>();
                viewModel.InitViewModel(rec, "productDetailsPage");
                var fragment = _fragmentProvider.CreateFragment<AlmeTix.Shared.IntelligentRecommendations.IRecommendationViewModel>(viewModel, Context);

                transaction.Add(recsRibbon.Id, fragment, rec.Title.component + "_pdp");
            }

            // One commit after the loop attaches all ribbon fragments together; their host views
            // were added to the container earlier in the loop, so each target Id exists in the
            // view tree when the transaction runs.
            transaction.Commit();
        }
    }
}
