/*
 * Presents the fit, colour and size pickers and the add-to-bag button of a product page, binding
 * them to a ProductPageDetailsViewModel and mirroring price, title and rating into a separate
 * ProductSummaryViewModel shown in a placeholder. OnCreateView looks up and styles the views.
 * OnStart then loads either the regular style data (fits, then colours, which start size loading
 * and feed back through SizeLoadCallback) or a clearance item's details, and OnResume and OnPause
 * attach and detach the click listeners. Each selection writes the chosen sub style, colour or
 * size option back into the view model, resets any notify-me progress and refreshes the summary.
 * The add-to-bag button's own text doubles as state: AddToBag compares it with the translated
 * "NOTIFY ME" and "SUBMIT EMAIL ADDRESS" labels to choose between adding to the bag, asking for an
 * email and submitting a stock notification.
 */
using Android.Views;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Graphics;
using System.Linq;
using Android.Widget;
using System;
using AndroidX.ConstraintLayout.Widget;
using System.Collections.Generic;
using Next.Droid.Adapters.ProductPage;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using AlmeTix.Shared;
using Xamarin.Essentials;
using static Android.Provider.ContactsContract.Contacts;
using AndroidX.ConstraintLayout.Helper.Widget;
using System.Threading.Tasks;
using AndroidX.RecyclerView.Widget;
using Javax.Microedition.Khronos.Egl;
using ZXing.Mobile;
using Next.Droid.Platform.Controls;
using Next.Droid.Helpers;
using AndroidX.Core.Content;
using AndroidX.AppCompat.Content.Res;
using Android.Content;
using Android.Text;
using Android.Views.InputMethods;
using Next.Droid.Platform.Dialog;
using AlmeTix.Shared.Models;
using BranchXamarinSDK;
using TelmeZo.Infrastructure;
using TelmeZo.Extensions;
using AlmeTix.Shared.Infrastructure.Branch;
using AlmeTix.Shared.SizeSelector;
using CommunityToolkit.Mvvm.Messaging;
using Xamarin.CommunityToolkit.UI.Views;
using Bumptech.Glide;
using TelmeZo.Models;
using Microsoft.Extensions.DependencyInjection;
using static Next.Droid.Fragments.ProductPage.ProductPageDetailsFragment;
using static Xamarin.Forms.Internals.Profile;
using CommunityToolkit.Mvvm.Input;
using TelmeZo;
using Next.Droid.Fragments.CountdownTimer;
using Next.Droid.Fragments.SaleClearance;
using ItemInfoOption = AlmeTix.Shared.Models.ItemInfoOption;
using CustomColor = AlmeTix.Shared.Models.CustomColor;
using SubStyle = AlmeTix.Shared.Models.SubStyle;
using PriceHistory = AlmeTix.Shared.Models.PriceHistory;
using static AlmeTix.Shared.ViewModels.ProductSummaryViewModel;
using IClientSession = AlmeTix.Shared.Providers.IClientSession;
using IAnalyticsService = AlmeTix.Shared.Providers.Interfaces.IAnalyticsService;
using IPixelDipConverterProvider = AlmeTix.Android.Providers.SupportProviders.IPixelDipConverterProvider;
using ProductSummaryViewModel = AlmeTix.Shared.ViewModels.ProductSummaryViewModel;
using ProductPageDetailsViewModel = AlmeTix.Shared.ViewModels.ProductPageDetailsViewModel;
using ICatalogueService = TelmeZo.Services.Interfaces.ICatalogueService;
using ShoppingBagViewModel = TelmeZo.ViewModels.ShoppingBagViewModel;
using AppViewModelBase = TelmeZo.ViewModels.AppViewModelBase;
using AlertDialog = Android.App.AlertDialog;
using Ioc = AlmeTix.Shared.Ioc;
using Enumerations = AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Monetate;
using TinyMessenger;
using AlmeTix.Shared.Messages.Personalisation;
using Next.Droid.Fragments.PersonalisedItem;
using AlmeTix.Shared.Messages;
using Next.Droid.Activities.Start;
using AlmeTix.Shared.Extensions;
using static Android.Content.ClipData;

namespace Next.Droid.Fragments.ProductPage
{
    public class ProductPageDetailsFragment : BaseViewModelFragment<ProductPageDetailsViewModel>, View.IOnClickListener, IPersonalisedItemListener
    {
        /// <summary>
        /// The services below are all resolved from Ioc.Default in field initialisers, so they are
        /// fetched when the fragment object is constructed, before OnCreate, and the methods here
        /// use them without null checks.
        /// </summary>
        private readonly IPixelDipConverterProvider pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly IBranchLinkCreator _branchLinkCreator = Ioc.Default.GetRequiredService<IBranchLinkCreator>();
        private readonly IAndroidViewProvider viewProvider = Ioc.Default.GetRequiredService<IAndroidViewProvider>();
        /// <summary>
        /// Resolves the same IAnalyticsService registration as _analyticsService below; this field
        /// sends the share and size-selection analytics events, and the other sends the pixel
        /// tracking in OnResume.
        /// </summary>
        private readonly IAnalyticsService _analyticsProvider = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly ILoggingProvider appCenterLoggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IEmailValidationProvider emailValidationProvider = Ioc.Default.GetRequiredService<IEmailValidationProvider>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly Lazy<ICatalogueService> _catalogueService = Ioc.Default.GetRequiredService<Lazy<ICatalogueService>>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly FavouritesDataContext _favouritesDataContext = Ioc.Default.GetRequiredService<FavouritesDataContext>();
        private readonly IMonetateService _monetateService = Ioc.Default.GetRequiredService<IMonetateService>();
        private readonly AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService.IRealtimePersonalisationService _realtimePersonalisationService = Ioc.Default.GetRequiredService<AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService.IRealtimePersonalisationService>();
        private readonly AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.IRealtimeIngressService _realtimeIngressService = Ioc.Default.GetRequiredService<AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.IRealtimeIngressService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IFragmentProvider _fragmentProvider = Ioc.Default.GetRequiredService<IFragmentProvider>();

        /// <summary>
        /// Static, so a single fit dialog is tracked across all instances; OnClick stores the
        /// dialog returned by fitDialogBuilder.Show() here and DismissActiveDialogue closes it on
        /// pause.
        /// </summary>
        private static AlertDialog ActiveAlert;
        /// <summary>
        /// Set to the most recently created fragment in OnCreate; no method here clears it.
        /// </summary>
        public static ProductPageDetailsFragment Instance;

        /// <summary>
        /// The hosting activity cast in OnCreate; it is null when the host is any other activity
        /// type, which is why toolbar calls go through the null-conditional operator.
        /// </summary>
        public StartPhoneActivity parentPhoneAc;

        /// <summary>
        /// Invoked directly by SelectFit with the newly chosen sub style and colour, so it must be
        /// assigned before the user can pick a fit; ColourSelectedCallback is used the same way by
        /// SelectColour.
        /// </summary>
        public SubStyleCallback SubStyleSelectedCallback { get; set; }
        public ColourCallback ColourSelectedCallback { get; set; }

        private ConstraintLayout rootConstraintLayout;
        private ImageView productThumbnailImageView;
        private TextView CompositionTextView;
        private TextView SizesAvailableTextView;
        private View _productSummaryView;
        private LinearLayout _productSummaryViewPlaceHolder;
        private ProductSummaryViewModel _productSummaryViewModel;
        private Group thanksGroup;
        private TextView _thanksText;
        /// <summary>
        /// Index into fitsArray of the fit checked in the dialog; -1 means nothing is checked.
        /// </summary>
        private int fitCheckedIndex = -1;
        /// <summary>
        /// Index into ViewModel.ActiveOptions of the chosen size, -1 when none;
        /// ConfirmSelectedSize, SelectFit, SelectColour and AddToBag set it.
        /// </summary>
        private int sizeCheckedIndex = -1;
        private LinearLayout personalisedItemMainLayout;
        public ViewStates PausedReviewVisibiliy;
        /// <summary>
        /// When true, UpdateSummaryDetails also writes the lead style name into the toolbar title;
        /// the parameterless constructor turns it on.
        /// </summary>
        private bool updateSummary;
        private ImageView GrayLineForSuit;

        // Reviews
        private View _reviewButtonView;

        //BannerView
        private BannerView _bannerView;

        // Fits UI
        private TextView fitHeaderTextView;
        private FlowLayout fitChipsContainer;
        private TextView fitSelectButton;
        /// <summary>
        /// The fit chip currently drawn as selected, so FitChipButton_Click can clear its look when
        /// another chip is tapped.
        /// </summary>
        private ChipTextButton previousSelectedFitChipButton { get; set; }

        private string selectedFit;

        /// <summary>
        /// Built by LoadFitsDropdown and shown by OnClick each time fitSelectButton is tapped;
        /// SetFitDialogSelectedIndex rewrites its checked item so the next Show reflects the last
        /// choice.
        /// </summary>
        private AlertDialog.Builder fitDialogBuilder;
        /// <summary>
        /// Fit names in LeadStyle.SubStyle order; fit chip Tags and dialog positions both index
        /// into this array, and SelectFit maps an index back to a name through it.
        /// </summary>
        private string[] fitsArray;

        // Colours UI
        private TextView colourHeaderTextView;
        private FlowLayout colourChipsContainer;

        // Sizes UI
        private TextView sizeHeaderTextView;
        private FlowLayout sizeChipsContainer;
        private TextView _selectSizeButton;
        private TextView stockMessageLabel, stockArrivingSoon;
        public TextView SizingGuideTxt;
        public ImageView SizingGuideBtn;
        /// <summary>
        /// Plays the same role as previousSelectedFitChipButton for the size chips and is read by
        /// UpdateSizeChipsToSelectedSize.
        /// </summary>
        private ChipTextButton previousSelectedSizeChipButton { get; set; }
        public LinearLayout NotifyMeLayoutContainer;
        public EditTextWithCustomFont NotifyMeEmailTextEntry;
        public TextView NotifyMeErrorText;
        public bool IsSizingGuideButtonEnabled { get; set; }

        // Buttons
        private Button _addToBagButton;
        /// <summary>
        /// Set by AddToBag when the button is pressed with no size chosen, so a later size
        /// selection can carry on with the add; SelectFit and SelectColour clear it when the choice
        /// changes, and SelectSize clears it after resuming the add.
        /// </summary>
        public bool AddToBagSelected;
        private Button _shareButton;
        private Button _descriptionAndSizingInfoButton;
        private Button _reviewsButton;
        protected CountdownTimerFragment countdownTimerFragment;
        public bool IsSizeSelectorShown { get; set; }

        /// <summary>
        /// Captured in OnStart for regular items when the session is logged in; when non-empty,
        /// AddToBag submits notify-me requests with it instead of asking for an email.
        /// </summary>
        private string loggedInUserEmailAddress;
        /// <summary>
        /// When set, ConfirmSelectedSize takes the selected index from it instead of searching
        /// ActiveOptions, and SizingGuideBtn_Click passes it along in its message.
        /// </summary>
        private SizeSelectorViewModel _sizeSelectorViewModel;
        private AndroidX.Fragment.App.Fragment _sizeSelectorFragment;
        private SelectSizeDialog _sizeSelectDialog;
        public bool IsSizeSelectorSizingGuideShown { get; set; }

        protected override int LayoutResource => Resource.Layout.fragment_product_page_details;
        public override bool ShouldReattachOnRotate => false;
        protected override bool ShouldRetainInstance => false;

        public delegate void SubStyleCallback(SubStyle subStyle, CustomColor colour);
        public delegate void ColourCallback(CustomColor colour);

        public ProductPageDetailsFragment() : base()
        {
            updateSummary = true;
        }

        /// <summary>
        /// Passing false stops UpdateSummaryDetails from writing the toolbar title.
        /// </summary>
        public ProductPageDetailsFragment(bool updateSummary) : base()
        {
            this.updateSummary = updateSummary;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // IsComingSoon is reset before base.OnCreate runs, so the base starts from a
            // not-coming-soon state; AdjustNothing keeps the window from resizing or panning when
            // the soft keyboard opens for the notify-me email field.
            ViewModel.IsComingSoon = false;
            base.OnCreate(savedInstanceState);

            this.parentPhoneAc = Activity as StartPhoneActivity;
            Activity.Window.SetSoftInputMode(SoftInput.AdjustNothing);
            Instance = this;
        }              
       
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base class inflates LayoutResource; the view lookups must run before ApplyStyles
            // and the translations below, since both use the fields it fills.
            rootConstraintLayout = base.OnCreateView(inflater, container, savedInstanceState) as ConstraintLayout;

            FindViewByIds();
            ApplyStyles();

            // Translation
            sizeHeaderTextView.Text = _translationProvider.Translate("Size");
            SizingGuideTxt.Translate();
            _shareButton.Translate();
            _descriptionAndSizingInfoButton.Translate();
            _reviewsButton.Translate();

            var shareImage = AppCompatResources.GetDrawable(Context, Resource.Drawable.share);
            // Right-to-left comes from the session's selected language; a null country or language
            // gives null, which is treated as left-to-right. Right-to-left layouts put back arrows
            // and the share icon on the left, the others put next arrows and the share icon on the
            // right (the arguments are left, top, right, bottom).
            bool? _isRightToLeft = global::TelmeZo.Models.ClientSession.Current.Country?.SelectedLanguage?.IsRightToLeft;
            if (_isRightToLeft == true)
            {
                _descriptionAndSizingInfoButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.back_arrow, 0, 0, 0);
                _reviewsButton.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.back_arrow, 0, 0, 0);
                _shareButton.SetCompoundDrawablesWithIntrinsicBounds(shareImage, null, null, null);
            }
            else
            {
                _descriptionAndSizingInfoButton.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.next_arrow, 0);
                _reviewsButton.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.next_arrow, 0);
                _shareButton.SetCompoundDrawablesWithIntrinsicBounds(null, null, shareImage, null);
            }

            _bannerView.LoadBanner(ViewModel.BannerUri);

            return rootConstraintLayout;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Favourite flags are refreshed first, for the colour with no option and then for all
            // options, before any picker is loaded.
            CheckIfFavouriteWithNoOption(ViewModel.ActiveCustomColor);
            CheckFavouritesForAllOptions();
            if (ViewModel.ClearanceItemInfoItem == null)
            {
                // Only regular items listen: whenever the view model raises ReviewResponse, the
                // rating and reviews button are rebuilt, which is how the GetReview call at the
                // end of OnStart reaches the screen.
                ViewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(ViewModel.ReviewResponse))
                    {
                        SetupRatingAndReviews();
                    }
                };
            }
            // Any language code other than "en-gb" gets the international sizing guide image; the
            // content description is translated in both cases.
            if (global::TelmeZo.Models.ClientSession.Current.Country.SelectedLanguage.LanguageCode != "en-gb")
            {
                // International content, replace image
                SizingGuideBtn.SetImageResource(Resource.Drawable.sizing_guide_international);
            }
            else
            {
                SizingGuideBtn.SetImageResource(Resource.Drawable.sizing_guide);
            }
            SizingGuideBtn.ContentDescription = _translationProvider.Translate("View Sizing Guide");

            if (ViewModel.ClearanceItemInfoItem == null)
            {
                var thumbnailImageUrl = ViewModel?.GetThumbnailImageUrl();
                // Everything is hidden first; LoadFits, LoadColours and the size callback then
                // reveal only the sections that apply.
                HideAllLayout(false);
                
                // A suit is an item with at least one SetItems entry. With a thumbnail URL, the
                // image is loaded into the thumbnail view and the summary placeholder's start
                // constraint is cleared and re-attached to the thumbnail's end, so the summary
                // sits beside the image; without one, the thumbnail and divider are removed from
                // layout.
                if (IsSuitItem() == true && !string.IsNullOrEmpty(thumbnailImageUrl))
                {
                    Glide.With(global::Xamarin.Essentials.Platform.CurrentActivity).Load(thumbnailImageUrl).Into(productThumbnailImageView);
                    productThumbnailImageView.Visibility = ViewStates.Visible;
                    GrayLineForSuit.Visibility = ViewStates.Visible;

                    ConstraintSet set = new ConstraintSet();
                    set.Clone(rootConstraintLayout);
                    set.Clear(_productSummaryViewPlaceHolder.Id, ConstraintSet.Start);
                    set.Connect(_productSummaryViewPlaceHolder.Id, ConstraintSet.Start, productThumbnailImageView.Id, ConstraintSet.End);
                    set.ApplyTo(rootConstraintLayout);

                }
                else
                {
                    productThumbnailImageView.Visibility = ViewStates.Gone;
                    GrayLineForSuit.Visibility = ViewStates.Gone;
                }
                // Set before LoadColours starts ViewModel.LoadSizeData below, so the view model
                // already holds the callback when size loading begins.
                ViewModel.UpdateSizes = new Action(SizeLoadCallback);

                try
                {
                    loggedInUserEmailAddress = global::TelmeZo.Models.ClientSession.Current.IsLoggedIn ? global::TelmeZo.Models.ClientSession.Current.NotificationEmailAddress : null;

                    // OnStart runs on the UI thread, where RunOnUiThread executes the action at
                    // once, so exceptions from LoadFits, LoadColours and UpdateSummaryDetails are
                    // caught by the surrounding catch and logged with the item number instead of
                    // failing the start.
                    Activity.RunOnUiThread(() =>
                    {
                        LoadFits();
                        LoadColours();

                        UpdateSummaryDetails();
                    });
                }
                catch (Exception ex)
                {
                    appCenterLoggingProvider.TrackEvent("ProductPageDetailsFragment", ex.Message, ViewModel?.ItemNumber, "OnStart");
                }

                // Keeps selectedFit and the dropdown label in step with the active sub style after
                // loading; both become null when there is no active sub style.
                selectedFit = ViewModel?.ActiveSubStyle?.Fit;
                fitSelectButton.Text = ViewModel?.ActiveSubStyle?.Fit;
            }
            else
            {
                // Clearance items skip the fit and colour pickers and load their own sizes and
                // summary.
                LoadSaleClearanceItemInfo();
            }

            // Started without awaiting; for regular items its result reaches the screen through
            // the ReviewResponse handler above.
            ViewModel.GetReview().FireAndForget();
        }

         
        private void SetupRatingAndReviews()
        {
            // With at least one review result, the count shown is the number of Results in
            // brackets (three results give "(3)"), the rating is the average overall rating and
            // the reviews button is shown, while the spoken description uses TotalReviewCount.
            // Otherwise the rating is set to zero and the reviews button is removed from layout.
            if (ViewModel.ReviewResponse?.Results?.Count() > 0)
            {
                _productSummaryViewModel.RatingCount = string.Format($"({ViewModel.ReviewResponse.Results.Count()})");
                _productSummaryViewModel.Rating = ViewModel.ReviewResponse.ReviewItem?.ReviewStatistics?.AverageOverallRating;
                _reviewsButton.Visibility = ViewStates.Visible;

                _reviewButtonView.ContentDescription = _translationProvider.Translate(GetRatingContentDescription(ViewModel?.ReviewResponse?.ReviewItem.ReviewStatistics.AverageOverallRating, ViewModel?.ReviewResponse?.ReviewItem.ReviewStatistics.TotalReviewCount));
            }
            else
            {
                _productSummaryViewModel.Rating = 0;
                _reviewButtonView.ContentDescription = $"This item is rated {0} stars with {0} reviews";
                _reviewsButton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Picks "stars" for ratings of 2 or more and "star" otherwise, and "review" only when the
        /// count is exactly one. For example 4.5 and 12 give "This item is rated 4.5 stars with 12
        /// reviews", while 1.5 and 1 give "This item is rated 1.5 star with 1 review". A null
        /// rating fails the comparison and takes the singular branch, and a null count prints as
        /// empty text.
        /// </summary>
        private string GetRatingContentDescription(decimal? averageOverallRating, int? totalReviewCount)
        {
            if (averageOverallRating >= 2)
            {
                if (totalReviewCount == 1)
                {
                    return $"This item is rated {averageOverallRating} stars with 1 review";
                }
                else
                {
                    return $"This item is rated {averageOverallRating} stars with {totalReviewCount} reviews";
                }
            }
            else
            {
                if (totalReviewCount == 1)
                {
                    return $"This item is rated {averageOverallRating} star with 1 review";
                }
                else
                {
                    return $"This item is rated {averageOverallRating} star with {totalReviewCount} reviews";
                }
            }
        }

        public override void OnResume()
        {
            // Listeners are attached here and cleared in OnPause, so taps reach OnClick only while
            // the fragment is resumed. The rating is rebuilt from whatever ReviewResponse already
            // holds, and the sizing guide button is re-enabled because SizingGuideBtn_Click
            // disables it after publishing its message.
            base.OnResume();
            SetupRatingAndReviews();
            HideKeyboard();

            _shareButton.SetOnClickListener(this);
            _addToBagButton.SetOnClickListener(this);
            _selectSizeButton.SetOnClickListener(this);
            fitSelectButton.SetOnClickListener(this);
            SizingGuideBtn.SetOnClickListener(this);
            SizingGuideTxt.SetOnClickListener(this);
            _descriptionAndSizingInfoButton.SetOnClickListener(this);
            _reviewsButton.SetOnClickListener(this);
            ShowAddToBagButton();
            SetAddToBagTextButton();
            SizingGuideBtn.Enabled = true;

            // The countdown timer is created once per fragment instance;
            // LoadCountdownTimerFragment ignores repeat calls.
            if (_featureService.IsFeatureActive("CountDownTimers"))
            {
                LoadCountdownTimerFragment();
            }

            // Both realtime calls run without awaiting; a missing item number is tracked as an
            // empty string.
            _realtimeIngressService.TrackEventAsync("view_item", new List<string>() { ViewModel?.ItemNumber ?? string.Empty }).FireAndForget();
            _realtimePersonalisationService.RetrieveMasIdAsync().FireAndForget();

            // Only regular items send the view-product pixel event, using the dynamic title for
            // both label and product name and the item number as both ID and SKU.
            if (ViewModel.ClearanceItemInfoItem == null)
            {
                var trackData = new AlmeTix.Shared.BloomreachPixel.PixelTrackData(AlmeTix.Shared.BloomreachPixel.PixelTrackType.ViewProduct, true, ViewModel?.DynamicTitle ?? string.Empty, AlmeTix.Shared.BloomreachPixel.PixelTrackType.ViewProduct.ToString())
                {
                    ProductID = ViewModel?.ItemNumber ?? string.Empty,
                    ProductName = ViewModel?.DynamicTitle ?? string.Empty,
                    ProductSKU = ViewModel?.ItemNumber ?? string.Empty
                };

                _analyticsService.PixelSearchTrack(trackData);
            }
            // The old title is removed before the new one is added: the clearance item's name for
            // clearance items, else the lead style name, with empty text when either is null.
            parentPhoneAc?.RemoveToolbarTitleText();
            parentPhoneAc?.AddToolbarTitleText(ViewModel?.ClearanceItemInfoItem is null ? ViewModel.LeadStyle?.Name ?? string.Empty : ViewModel.ClearanceItemInfoItem.Name ?? string.Empty);
        }

        public override void OnPause()
        {
            // The email entry and fit dialog are torn down and every listener detached before
            // base.OnPause, so no click or keyboard event arrives while the fragment is not
            // resumed.
            ToggleNotifyMeView(false);

            DismissActiveDialogue();

            _addToBagButton.SetOnClickListener(null);
            _selectSizeButton.SetOnClickListener(null);
            fitSelectButton.SetOnClickListener(null);
            SizingGuideBtn.SetOnClickListener(null);
            SizingGuideTxt.SetOnClickListener(null);
            _shareButton.SetOnClickListener(null);
            _descriptionAndSizingInfoButton.SetOnClickListener(null);
            _reviewsButton.SetOnClickListener(null);

            HideKeyboard();
            base.OnPause();
        }

        public void LoadCountdownTimerFragment()
        {
            // Adds the countdown timer as a child fragment in the CountDownTimerFragment
            // container, passing the view model's end time. The null check makes this a one-time
            // action per instance, and any exception during creation or commit is swallowed, so a
            // failure only leaves the timer out.
            try
            {
                if (countdownTimerFragment == null)
                {
                    countdownTimerFragment = new CountdownTimerFragment(CountdownTimerViewstateCallback, ViewModel.CountdownEndTime);
                    var fragmentTransaction = ChildFragmentManager.BeginTransaction();
                    fragmentTransaction.Add(Resource.Id.CountDownTimerFragment, countdownTimerFragment);
                    ChildFragmentManager.CommitTransactionSafely(fragmentTransaction);
                }
            }
            catch (Exception)
            {
            }
        }

        public void CountdownTimerViewstateCallback(ViewStates countdownTimerViewState)
        {

        }

        private void FindViewByIds()
        {
            // Creates a fresh ProductSummaryViewModel, builds its Android view through
            // viewProvider and inserts it into the placeholder, sharing the page's
            // ShowReviewsCommand. The remaining lookups fill the view fields used everywhere else,
            // so this must run before any other method touches them.
            _productSummaryViewModel = new ProductSummaryViewModel();
            _productSummaryViewModel.ShowReviewsCommand = ViewModel.ShowReviewsCommand;
            _productSummaryView = viewProvider.CreateAndroidView<AlmeTix.Shared.ViewModels.Interfaces.IProductSummaryViewModel>(Context, _productSummaryViewModel);
            _productSummaryViewPlaceHolder = rootConstraintLayout.FindViewById<LinearLayout>(Resource.Id.productSummaryViewPlaceHolder);
            _productSummaryViewPlaceHolder.AddView(_productSummaryView);

            productThumbnailImageView = rootConstraintLayout.FindViewById<ImageView>(Resource.Id.productThumbnail);
            GrayLineForSuit = rootConstraintLayout.FindViewById<ImageView>(Resource.Id.grayLineForSuit);
            SizesAvailableTextView = rootConstraintLayout.FindViewById<TextView>(Resource.Id.sizesAvailableTextView);
            fitHeaderTextView = rootConstraintLayout.FindViewById<TextView>(Resource.Id.fitHeaderTextView);
            fitChipsContainer = rootConstraintLayout.FindViewById<FlowLayout>(Resource.Id.fitChipsContainer);
            fitSelectButton = rootConstraintLayout.FindViewById<TextView>(Resource.Id.fitSelectButton);

            colourHeaderTextView = rootConstraintLayout.FindViewById<TextView>(Resource.Id.colourHeaderTextView);
            colourChipsContainer = rootConstraintLayout.FindViewById<FlowLayout>(Resource.Id.colourChipsContainer);

            sizeHeaderTextView = rootConstraintLayout.FindViewById<TextView>(Resource.Id.sizeHeaderTextView);
            sizeChipsContainer = rootConstraintLayout.FindViewById<FlowLayout>(Resource.Id.sizeChipsContainer);
            _selectSizeButton = rootConstraintLayout.FindViewById<TextView>(Resource.Id.sizeSelectButton);
            SizingGuideTxt = rootConstraintLayout.FindViewById<TextView>(Resource.Id.sizingGuideTextView);
            SizingGuideBtn = rootConstraintLayout.FindViewById<ImageView>(Resource.Id.sizingGuideButton);
            stockMessageLabel = rootConstraintLayout.FindViewById<TextView>(Resource.Id.stockMessageLabel);
            stockArrivingSoon = rootConstraintLayout.FindViewById<TextView>(Resource.Id.stockArrivingSoon);
            NotifyMeLayoutContainer = rootConstraintLayout.FindViewById<LinearLayout>(Resource.Id.notifymeLayout);

            thanksGroup = rootConstraintLayout.FindViewById<Group>(Resource.Id.thanksGroup);
            _thanksText = rootConstraintLayout.FindViewById<TextView>(Resource.Id.thanksText);

            personalisedItemMainLayout = rootConstraintLayout.FindViewById<LinearLayout>(Resource.Id.personalisedItemMainLayout);

            _addToBagButton = rootConstraintLayout.FindViewById<Button>(Resource.Id.addToBagButton);
            _shareButton = rootConstraintLayout.FindViewById<Button>(Resource.Id.shareButton);
            _descriptionAndSizingInfoButton = rootConstraintLayout.FindViewById<Button>(Resource.Id.descriptionAndSizingInfoButton);
            _reviewsButton = rootConstraintLayout.FindViewById<Button>(Resource.Id.reviewsButton);
            CompositionTextView = rootConstraintLayout.FindViewById<TextView>(Resource.Id.compositionTextView);
            _reviewButtonView = rootConstraintLayout.FindViewById<View>(Resource.Id.reviewButton);
            _bannerView = rootConstraintLayout.FindViewById<BannerView>(Resource.Id.pdpBannerView);
        }

        public void ApplyStyles()
        {
            _buttonStyleApplicator.ApplyStyle(_addToBagButton, ControlStyleIds.PrimaryPushButton);
            _labelStyleApplicator.ApplyStyle(fitHeaderTextView, ControlStyleIds.ProductOptionsLabel);
            _labelStyleApplicator.ApplyStyle(fitSelectButton, ControlStyleIds.ProductOptionsLabel);
            _labelStyleApplicator.ApplyStyle(colourHeaderTextView, ControlStyleIds.ProductOptionsLabel);
            _labelStyleApplicator.ApplyStyle(sizeHeaderTextView, ControlStyleIds.ProductOptionsLabel);
            _labelStyleApplicator.ApplyStyle(_selectSizeButton, ControlStyleIds.ProductOptionsLabel);
            _labelStyleApplicator.ApplyStyle(SizingGuideTxt, ControlStyleIds.ProductSizingGuideLabel);
            _buttonStyleApplicator.ApplyStyle(_shareButton, ControlStyleIds.ProductShareButton);
            _buttonStyleApplicator.ApplyStyle(_reviewsButton, ControlStyleIds.ProductReviewsButton);
            _buttonStyleApplicator.ApplyStyle(_descriptionAndSizingInfoButton, ControlStyleIds.ProductDetailsButton);

            SizesAvailableTextView.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            stockMessageLabel.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            stockArrivingSoon.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            _thanksText.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);
            CompositionTextView.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);
        }

        public void OnClick(View view)
        {
            // Dispatches on the view id. The fit branch shows the prebuilt dialog and keeps it in
            // ActiveAlert for later dismissal; the three review ids share one branch, and of them
            // only reviewsButton is given this listener in OnResume.
            if (view.Id == Resource.Id.addToBagButton)
            {
                AddToBag(false);
            }
            else if (view.Id == Resource.Id.sizeSelectButton)
            {
                SizeSelectButton_Click(false);
            }
            else if (view.Id == Resource.Id.fitSelectButton)
            {
                ActiveAlert = fitDialogBuilder.Show();
            }
            else if (view.Id == Resource.Id.sizingGuideButton || view.Id == Resource.Id.sizingGuideTextView)
            {
                SizingGuideBtn_Click();
            }
            else if (view.Id == Resource.Id.productReviewsTextView || 
                view.Id == Resource.Id.ratingTextView ||
                view.Id == Resource.Id.reviewsButton)
            {
                ViewModel.ShowReviewsCommand.Execute(null);
                HideKeyboard();
            }
            else if (view.Id == Resource.Id.shareButton)
            {
                ShareItemText_Click();
            }
            else if (view.Id == Resource.Id.descriptionAndSizingInfoButton)
            {
                DescriptionHeader_Click();
            }
        }

        public string CreateShareUrl(string itemNumber, string title, string imageUrl)
        {
            // Delegates to the link creator; ShareItemText_Click only uses the result when it is
            // non-empty.
            return _branchLinkCreator.CreateBranchLink(itemNumber, title, imageUrl);
        }

        #region "Fits"

        //Load valid fits in dropdown
        private void LoadFits()
        {
            // With more than one fit whose first name is non-empty, more than five fits or a
            // clearance item use the dropdown and otherwise chips, so seven fits give a dropdown
            // and three give chips. With zero or one fit, or no lead style, the whole fit section
            // is hidden. With several fits but an empty first name, neither branch runs and
            // visibility stays as it was.
            var subStyles = ViewModel.LeadStyle?.SubStyle.Select(x => x.Fit).ToList();

            fitsArray = subStyles?.ToArray();
            selectedFit = ViewModel.ActiveSubStyle?.Fit;
            if (subStyles?.Count() > 1)
            {
                if (!string.IsNullOrEmpty(subStyles.ElementAt(0)))
                {
                    if (fitsArray?.Count() > 5 || ViewModel.ClearanceItemInfoItem != null)
                    {
                        fitChipsContainer.Visibility = ViewStates.Gone;
                        fitSelectButton.Visibility = ViewStates.Visible;
                        LoadFitsDropdown(subStyles);
                    }
                    else
                    {
                        fitSelectButton.Visibility = ViewStates.Gone;
                        fitChipsContainer.Visibility = ViewStates.Visible;
                        LoadFitsChips();
                    }
                }
            }
            else
            {
                ToggleFitSection(ViewStates.Gone);
            }
        }

        private void LoadColours()
        {

            // When ShouldShowColourSection is false the header and swatches are hidden. Size
            // loading starts in every case and is not awaited, so this returns before the sizes
            // arrive.
            if (ViewModel.ShouldShowColourSection)
            {
                ToggleColourSection(ViewStates.Visible);
                CreateColourChipCollection();
            }
            else
            {
                ToggleColourSection(ViewStates.Gone);
            }

            ViewModel.LoadSizeData().ConfigureAwait(false);
        }

        private void SizeLoadCallback()
        {
            // Returns when the fragment has no Context, such as after it is detached.
            // ActiveOptions is read from ItemSizes under the active colour's raw item number, or
            // under the page item number when there is no active colour.
            if (Context == null)
            {
                return;
            }
            ViewModel.ActiveOptions = ViewModel.ItemSizes[ViewModel.ActiveCustomColor?.RawItemNumber ?? ViewModel.ItemNumber];
            LoadSizes();

            // A first option named "ONE" decides the button from its own stock; otherwise the
            // chosen option does, and with neither the button is enabled.
            var option = ViewModel.ActiveOptions.FirstOrDefault();
            if (option != null && option.Name == "ONE")
            {
                SetAddToBagVisibilityForStock(option);
            }
            else if (ViewModel?.ActiveOption != null)
            {
                SetAddToBagVisibilityForStock(ViewModel.ActiveOption);

            }
            else
            {
                SetAddToBagVisibility(true);
            }

            // For items that are not coming soon, the button label is reset and the arriving-soon
            // notice hidden; coming-soon items keep the notify-me wording.
            if (!ViewModel.IsComingSoon)
            {
                SetAddToBagTextButton();
                stockArrivingSoon.Visibility = ViewStates.Gone;
            }

        }
        /// <summary>
        /// Records whether the latest size selector launch came from the side add-to-bag action.
        /// </summary>
        public bool WasSideAddToBagClicked { get; set; }

        private void LoadSizes()
        {
            // Starts by clearing the stock message and resetting the header, which reads "Size "
            // with an empty selection. Clearance items start size loading without awaiting and
            // then look up ActiveOptions by SearchTarget when it is set, else by colour or item
            // number; a missing key leaves ActiveOptions null, which skips the size setup below.
            stockMessageLabel.Text = string.Empty;
            stockMessageLabel.Visibility = ViewStates.Gone;
            UpdateChipContainerHeader(sizeHeaderTextView, "Size".Translate(), string.Empty);
            if (ViewModel.ClearanceItemInfoItem != null)
            {
                ViewModel.LoadSizeData();
                if (string.IsNullOrEmpty(ViewModel.SearchTarget))
                {
                    ViewModel.ItemSizes.TryGetValue(ViewModel.ActiveCustomColor?.RawItemNumber ?? ViewModel.ItemNumber, out ViewModel.ActiveOptions);

                }
                else
                {
                    ViewModel.ItemSizes.TryGetValue(ViewModel.SearchTarget, out ViewModel.ActiveOptions);
                }
            }
            // Clearance items always use the dropdown button without refreshing the selection UI,
            // items whose view model asks for a dropdown use it and refresh, and all others get
            // one chip per size. Flower items then hide the size header and button whatever was
            // chosen, and the personalisation section is re-evaluated last.
            if (ViewModel.ItemSizes.Count > 0 && ViewModel.ActiveOptions != null)
            {
                sizeHeaderTextView.Visibility = ViewStates.Visible;
                ShowSizingGuide();
                if (ViewModel.ClearanceItemInfoItem != null)
                {
                    sizeChipsContainer.Visibility = ViewStates.Gone;
                    _selectSizeButton.Visibility = ViewStates.Visible;
                    LoadSizesForDropDown();
                }
                else if (ViewModel.ShouldShowSizeDropDown())
                {
                    sizeChipsContainer.Visibility = ViewStates.Gone;
                    _selectSizeButton.Visibility = ViewStates.Visible;
                    LoadSizesForDropDown();
                    UpdateSizeUI();
                }
                else
                {
                    sizeChipsContainer.Visibility = ViewStates.Visible;
                    _selectSizeButton.Visibility = ViewStates.Gone;

                    LoadSizeChips();
                    UpdateSizeUI();
                }
            }
			if (ViewModel.PersonalisedItem.IsFlowersItem())
			{
				sizeHeaderTextView.Visibility = ViewStates.Gone;
				_selectSizeButton.Visibility = ViewStates.Gone;
			}

			ShowEditSection();
        }

        private void LoadFitsDropdown(List<string> fits)
        {
            // Builds the dialog only when the first fit name is non-empty; its title is "Choose "
            // plus the translated fit label. The checked position is the active fit's index in the
            // list, -1 when there is no active fit or it is not listed, which opens the dialog
            // with nothing checked. An empty list or empty first name hides the button and clears
            // selectedFit.
            if (fits?.Count() > 0)
            {
                if (!string.IsNullOrEmpty(fits.ElementAt(0)))
                {
                    fitDialogBuilder = new AlertDialog.Builder(Context);
                    fitDialogBuilder.SetTitle("Choose ".Translate() + ViewModel.FitLabelText.Translate());
                    fitDialogBuilder.SetPositiveButton("OK".Translate(), FitOKPrompt_Click);
                    fitDialogBuilder.SetNegativeButton("Cancel".Translate(), CancelPrompt_Click);

                    fitCheckedIndex = fits.IndexOf(ViewModel.ActiveSubStyle?.Fit ?? "");
                    fitDialogBuilder.SetSingleChoiceItems(fitsArray, fitCheckedIndex, (s, e) => { });

                    fitSelectButton.Text = selectedFit;
                    UpdateChipContainerHeader(fitHeaderTextView, ViewModel.FitLabelText, selectedFit);

                }
                else
                {
                    fitSelectButton.Visibility = ViewStates.Gone;
                    selectedFit = "";
                    UpdateChipContainerHeader(fitHeaderTextView, ViewModel.FitLabelText, string.Empty);
                }

            }
            else
            {
                fitSelectButton.Visibility = ViewStates.Gone;
                selectedFit = "";
            }
        }

        private void CancelPrompt_Click(object sender, DialogClickEventArgs e)
        {
            var dialog = (AlertDialog)sender;

            dialog.Dismiss();
        }

        protected virtual async void FitOKPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            // Nothing happens when the user confirms with no row checked (position -1). Otherwise
            // the index is stored and written back into the builder so the next Show opens on it,
            // and the button text is updated only after SelectFit finishes.
            var dialog = (AlertDialog)sender;

            if (dialog.ListView.CheckedItemPosition > -1)
            {
                fitCheckedIndex = dialog.ListView.CheckedItemPosition;
                SetFitDialogSelectedIndex(fitCheckedIndex);
                await SelectFit(dialog.ListView.CheckedItemPosition);
                fitSelectButton.Text = selectedFit;
            }
        }

        private void ShareItemText_Click()
        {
            // With the deep-link sharing feature on, a link is built from the active colour's item
            // number, the lead style name and the thumbnail, and the share sheet opens only when
            // the link is non-empty. Without it, a product with an ApiUrl, name, item number and
            // page reference goes through ShareProduct; each "!x?.IsNullOrEmpty() == true" test is
            // false when any part of the chain is null. A missing ApiUrl falls back to the link
            // path, so at most one of the two inner blocks runs.
            if (global::TelmeZo.Models.ClientSession.Current.FeatureEnabled("BranchIODeepLinkSharing"))
            {
                var url = CreateShareUrl(ViewModel.ActiveCustomColor.ItemNumber, ViewModel.LeadStyle.Name, ViewModel.GetThumbnailImageUrl());

                if (!string.IsNullOrEmpty(url))
                {
                    AppViewModelBase.ShareUrl(_stringProvider.ShareText + ViewModel.LeadStyle.Name, url);
                    _analyticsProvider.SendEventToFirebase("PDP", "pdp_item_share_open", "opened");
                }
            }
            else
            {
                if (!ViewModel?.ActiveCustomColor?.ApiUrl.IsNullOrEmpty() == true && !ViewModel?.LeadStyle?.Name.IsNullOrEmpty() == true && !ViewModel?.ActiveCustomColor?.ItemNumber.IsNullOrEmpty() == true && !ViewModel?.PageReference.IsNullOrEmpty() == true)
                {
                    _analyticsProvider.SendEventToFirebase("PDP", "pdp_item_share_open", "opened");
                    AppViewModelBase.ShareProduct(ViewModel.ActiveCustomColor.ApiUrl, ViewModel.LeadStyle.Name, ViewModel.ActiveCustomColor.ItemNumber, ViewModel.PageReference);
                }

                if (string.IsNullOrEmpty(ViewModel?.ActiveCustomColor?.ApiUrl))
                {
                    var url = CreateShareUrl(ViewModel.ActiveCustomColor.ItemNumber, ViewModel.LeadStyle.Name, ViewModel.GetThumbnailImageUrl());

                    if (!string.IsNullOrEmpty(url))
                    {
                        AppViewModelBase.ShareUrl(_stringProvider.ShareText + ViewModel.LeadStyle.Name, url);
                        _analyticsProvider.SendEventToFirebase("PDP", "pdp_item_share_open", "opened");
                    }
                }
            }

        }

        private void DescriptionHeader_Click()
        {
            // Opens the product description through the view model; with no view model it only
            // logs.
            if (ViewModel != null)
            {
                ViewModel.ShowProductDescription();
            }
            else
            {
                Console.WriteLine($"Unable to click Description Header because productPageDetailsFragment.ViewModel is {ViewModel}");
                appCenterLoggingProvider.TrackEvent("ProductPageDetailsFragment", "Unable to click Description Header because productPageDetailsFragment: ", null, "DescriptionHeader_Click");
            }
        }

        private void SetFitDialogSelectedIndex(int index)
        {
            // Rewrites the builder's list with the given index checked; the handler does nothing,
            // since FitOKPrompt_Click reads the choice from the dialog's ListView.
            fitDialogBuilder.SetSingleChoiceItems(fitsArray, index, (sender, e) => { });
        }

        #endregion
        #region "Colours"

        #endregion
        #region "Sizes"

        private void LoadSizesForDropDown()
        {
            // A single option is shown by name and, on phones, the whole size section is hidden
            // since there is nothing to choose. Otherwise the placeholder is "Please Choose" on
            // tablets and "Choose Size" on phones; AddToBag compares the button text with these
            // two strings to decide whether to open the size selector.
            if (ViewModel.ItemSizes.Count > 0)
            {
                if (ViewModel.ActiveOptions.Count == 1)
                {
                    _selectSizeButton.Text = ViewModel.ActiveOptions.First().Name;

                    if (TelmeZo.Infrastructure.DeviceDetail.Current.Client.AppMode == TelmeZo.Infrastructure.AppMode.Phone)
                    {
                        ToggleSizeSection(ViewStates.Gone);
                    }
                }
                else if (TelmeZo.Infrastructure.DeviceDetail.Current.Client.AppMode == TelmeZo.Infrastructure.AppMode.Tablet)
                {
                    _selectSizeButton.Text = "Please Choose".Translate();
                }
                else
                {
                    _selectSizeButton.Text = "Choose Size".Translate();
                }

            }

            ShowEditSection();
        }

        private void SizeSelectButton_Click(bool isSideAddToBagClicked)
        {
            // Records where the request came from, closes the email entry and refreshes the
            // options before publishing the size selector message. The message carries
            // ConfirmSelectedSize as the selection callback and a second callback that runs
            // AddToBag with the side flag reported by the selector. IsSizeSelectorShown is set
            // here and not reset by this fragment.
            WasSideAddToBagClicked = isSideAddToBagClicked;
            ToggleNotifyMeView(false);
            ViewModel.RefreshActiveOptions();
            IsSizeSelectorShown = true;

            TelmeZo.Infrastructure.MessageHub.Current.PublishAsync(new AlmeTix.Shared.Messages.LaunchSizeSelectorMessage(ConfirmSelectedSize, options =>
            {
                AddToBag(options.IsSideAddToBagClicked);
            }, false, ViewModel.HasSizeGuide, ViewModel.ProductName, ViewModel.ItemCategory, ViewModel));
        }

        private void ConfirmSelectedSize(ItemInfoOption selectedSizeOption)
        {
            ViewModel.ActiveOption = selectedSizeOption;
            // The index comes from the selector view model when present, else from the option's
            // position in ActiveOptions, else -1. A sold-out option disables the button; otherwise
            // the button is enabled, the clearance price follows the option and visible chips are
            // synced when the index is within the chip count.
            sizeCheckedIndex = _sizeSelectorViewModel?.SelectedSizeOptionIndex ?? ViewModel.ActiveOptions?.IndexOf(selectedSizeOption) ?? -1;
            SelectSize(sizeCheckedIndex);
            _selectSizeButton.Text = ViewModel.ActiveOption?.AvailabilityFormattedString(true);


            if ((ViewModel?.ActiveOption?.Stock?.Status == "SoldOut"))
            {
                SetAddToBagVisibility(false);

            }
            else
            {
                SetAddToBagVisibility(true);

                UpdatePrimaryPriceForSaleClearance();
                if (sizeChipsContainer.Visibility == ViewStates.Visible && sizeCheckedIndex > -1 && sizeCheckedIndex < sizeChipsContainer.ChildCount)
                {
                    UpdateSizeChipsToSelectedSize(selectedSizeIndex: sizeCheckedIndex, sender: null);
                }
            }


            // SelectSize clears AddToBagSelected after resuming the add unless it returned early
            // for a sold-out option, so the listener is re-attached here mainly in that case.
            if (AddToBagSelected)
            {
                _addToBagButton.SetOnClickListener(this);
                AddToBagSelected = false;
            }
        }

        #endregion
        #region "FitChips"
        public void LoadFitsChips()
        {
            // Builds the chips only when the first fit name is non-empty, drawing the chip that
            // matches selectedFit as selected and writing the fit label and fit into the header;
            // an empty first name hides the chips and blanks the header.
            if (fitsArray?.Count() > 0)
            {
                if (!string.IsNullOrEmpty(fitsArray.ElementAt(0)))
                {
                    fitChipsContainer.Visibility = ViewStates.Visible;
                    previousSelectedFitChipButton = CreateFitsChipCollection();
                    previousSelectedFitChipButton.SetSelectedAppearance(true);
                    UpdateChipContainerHeader(fitHeaderTextView, ViewModel.FitLabelText, selectedFit);
                }
                else
                {
                    fitChipsContainer.Visibility = ViewStates.Gone;
                    fitHeaderTextView.Text = string.Empty;
                }
            }
        }

        private ChipTextButton CreateFitsChipCollection()
        {
            // Clears any earlier chips, adds one chip per fit with its index as Tag, and returns
            // the chip whose text equals selectedFit; with duplicate names the last match wins,
            // and with no match the result is null.
            ChipTextButton initialActiveSubStyleChipButton = null;

            if (fitChipsContainer.ChildCount > 0)
            {
                fitChipsContainer.RemoveAllViewsInLayout();
            }

            for (int i = 0; i < fitsArray.Length; i++)
            {
                var fitChipButton = new ChipTextButton(Context, fitsArray?.ElementAtOrDefault(i));

                fitChipButton.Click += FitChipButton_Click;
                fitChipButton.Tag = i;

                fitChipsContainer.AddView(fitChipButton);

                if (fitsArray[i] == selectedFit)
                {
                    initialActiveSubStyleChipButton = fitChipButton;
                }
            }
            return initialActiveSubStyleChipButton;
        }


        private async void FitChipButton_Click(object sender, EventArgs e)
        {
            // Tapping the chip that is already selected does nothing; otherwise the selected look
            // moves to the tapped chip before the fit is applied by its Tag index.
            ChipTextButton selectedChipButton = (ChipTextButton)sender;

            if (previousSelectedFitChipButton != selectedChipButton)
            {
                previousSelectedFitChipButton.SetSelectedAppearance(false);
                selectedChipButton.SetSelectedAppearance(true);
                previousSelectedFitChipButton = selectedChipButton;

                await SelectFit((int)selectedChipButton.Tag);
            }
        }

        /// <summary>
        /// Does nothing for a negative index. Otherwise it resolves the fit name at that index,
        /// makes the first sub style with that fit active, chooses its colour, notifies
        /// SubStyleSelectedCallback, reloads the colour swatches (which also restarts size
        /// loading), refreshes the summary and awaits new reviews.
        /// </summary>
        public async Task SelectFit(int selectedFitIndex)
        {
            //Checks if fit selected has changed or not before resetting selected fit info
            if (selectedFitIndex > -1)
            {
                // Compared against the previous selectedFit, which is only replaced further down,
                // so this reset runs only when the fit actually changes; re-selecting the same fit
                // keeps the chosen size and notify-me state.
                if (selectedFit != fitsArray?.ElementAtOrDefault(selectedFitIndex))
                {
                    ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.Default;
                    AddToBagSelected = false;
                    ViewModel.ActiveOption = null;
                    thanksGroup.Visibility = ViewStates.Gone;
                    ToggleNotifyMeView(false);
                }

                //Sets the changed fit for the selected refreshed actual size
                if (_selectSizeButton.Text == "ONE" || ViewModel.ActiveOptions?.Count == 1)
                {
                    // When the size button reads "ONE" or there is a single option, that option
                    // stays selected at index 0, so the product is still ready to add after the
                    // switch.
                    ViewModel.ActiveOption = ViewModel.ActiveOptions?.ElementAtOrDefault(0);
                    sizeCheckedIndex = 0;
                }

                selectedFit = fitsArray?.ElementAtOrDefault(selectedFitIndex);
                UpdateChipContainerHeader(fitHeaderTextView, ViewModel.FitLabelText, selectedFit);


                ViewModel.ActiveSubStyle = ViewModel?.LeadStyle?.SubStyle?.FirstOrDefault(ss => ss.Fit == selectedFit);


                // The first sub style prefers the colour whose item number matches
                // LeadProductWithDash, ignoring case, and falls back to its first colour; any
                // other sub style takes its first colour. First() requires the sub style to have
                // at least one colour.
                if (ViewModel.ActiveSubStyle != null && ViewModel.ActiveSubStyle == ViewModel.LeadStyle?.SubStyle?.FirstOrDefault())
                {
                    ViewModel.ActiveCustomColor = ViewModel.ActiveSubStyle.Colours.FirstOrDefault(cc => cc.ItemNumber.Equals(ViewModel.LeadProductWithDash, StringComparison.OrdinalIgnoreCase)) ?? ViewModel.ActiveSubStyle.Colours.First();
                }
                else
                {
                    ViewModel.ActiveCustomColor = ViewModel.ActiveSubStyle.Colours.First();
                }

                SubStyleSelectedCallback(ViewModel.ActiveSubStyle, ViewModel.ActiveCustomColor);
                LoadColours();
                UpdateSummaryDetails();
                await ViewModel.GetReview();
                HideKeyboard();
            }
        }

        #endregion

        #region "ColourChips"

        public void CreateColourChipCollection()
        {
            // Rebuilds the colour swatches: each is a 28dp square, drawn as selected when its raw
            // item number matches the active colour's ignoring case, and wired to ColourChipClick.
            // The header then reads "Colour" plus the colour name. With no colours the swatches
            // are hidden and the header text cleared.
            if (ViewModel?.ActiveSubStyle?.Colours?.Count() > 0)
            {
                if (colourChipsContainer.ChildCount > 0)
                {
                    colourChipsContainer.RemoveAllViewsInLayout();
                }

                ViewModel?.ActiveSubStyle?.Colours?.ToList().ForEach(item =>
                {
                    colourChipsContainer.AddView(new ColourChip(Context, item,
                                                                new FrameLayout.LayoutParams(pixelDipConverter.GetPixelFromDips(28), pixelDipConverter.GetPixelFromDips(28), GravityFlags.Center),
                                                                ViewModel.ActiveCustomColor?.RawItemNumber?.Equals(item?.RawItemNumber, StringComparison.OrdinalIgnoreCase) == true, ColourChipClick));
                });

                UpdateChipContainerHeader(colourHeaderTextView, "Colour".Translate(), ViewModel.ActiveCustomColor.Colour);
            }
            else
            {
                colourChipsContainer.Visibility = ViewStates.Gone;
                colourHeaderTextView.Text = string.Empty;
            }
        }

        private async Task ColourChipClick(ColourChip targetChip)
        {
            // Swatches are added in the same order as ActiveSubStyle.Colours, so the child index
            // equals the colour index; a chip not in the container gives -1, which SelectColour
            // ignores.
            await SelectColour(colourChipsContainer.IndexOfChild(targetChip));
        }

        public async Task SelectColour(int SelectedColourIndex)
        {
            //Checks if colour selected has changed or not before resetting selected color info
            if (SelectedColourIndex > -1)
            {
                // Mirrors SelectFit for colours. A negative index or one past the list yields no
                // item number and does nothing. On a real change, notify-me state, pending add and
                // chosen size are reset and every swatch except the new one is deselected. The new
                // colour becomes active and is recorded as FirstFitColor, ColourSelectedCallback
                // and the summary are updated, and then size data and reviews are awaited in that
                // order.
                var itemNumber = ViewModel.ActiveSubStyle?.Colours?.ElementAtOrDefault(SelectedColourIndex)?.RawItemNumber;
                if (itemNumber != null)
                {
                    if (ViewModel.ActiveCustomColor?.RawItemNumber?.Equals(itemNumber, StringComparison.OrdinalIgnoreCase) == false)
                    {
                        ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.Default;
                        AddToBagSelected = false;
                        ViewModel.ActiveOption = null;
                        thanksGroup.Visibility = ViewStates.Gone;
                        ToggleNotifyMeView(false);
                        colourChipsContainer.DeselectAllExcept(ViewModel.ActiveSubStyle?.Colours?.ElementAtOrDefault(SelectedColourIndex));
                    }
                    //Sets the changed colour for the selected refreshed actual size
                    if (_selectSizeButton.Text == "ONE" || ViewModel.ActiveOptions?.Count == 1)
                    {
                        ViewModel.ActiveOption = ViewModel.ActiveOptions?.ElementAtOrDefault(0);
                        sizeCheckedIndex = 0;
                    }
                    ViewModel.ActiveCustomColor = ViewModel.ActiveSubStyle?.Colours?.ElementAtOrDefault(SelectedColourIndex);
                    ViewModel.FirstFitColor = ViewModel.ActiveCustomColor.Colour;
                    UpdateChipContainerHeader(colourHeaderTextView, "Colour".Translate(), ViewModel.ActiveCustomColor.Colour);
                    ColourSelectedCallback(ViewModel.ActiveCustomColor);
                    UpdateSummaryDetails();
                    await ViewModel.LoadSizeData();
                    await ViewModel.GetReview();
                    HideKeyboard();
                }
            }
        }
        #endregion
        #region "SizeChips"

        private void CreateSizeChipCollection()
        {
            // One chip per option, tagged with its index in ActiveOptions, padding removed and
            // width capped at 36dp. Sold-out options get the out-of-stock look, and the chip whose
            // name matches the active option is drawn as selected and remembered.
            if (sizeChipsContainer.ChildCount > 0)
            {
                sizeChipsContainer.RemoveAllViewsInLayout();
            }

            for (int i = 0; i < ViewModel.ActiveOptions.Count; i++)
            {
                var nextSizeRange = ViewModel.ActiveOptions[i];
                var sizeChipButton = new ChipTextButton(Context, nextSizeRange.Name);

                sizeChipButton.Click += SizeChipButton_Click;
                sizeChipButton.Tag = i;

                sizeChipButton.SetPadding(0, 0, 0, 0);
                sizeChipButton.SetMaxWidth(pixelDipConverter.GetPixelFromDips(36));

                sizeChipsContainer.AddView(sizeChipButton);

                if (nextSizeRange.Stock?.Status == "SoldOut")
                {
                    sizeChipButton.SetOutOfStockAppearance(false);
                }

                if (ViewModel.ActiveOption?.Name == nextSizeRange.Name)
                {
                    sizeChipButton.SetSelectedAppearance(true);
                    // The selected chip is remembered so a later selection can restore its
                    // appearance.
                    previousSelectedSizeChipButton = sizeChipButton;
                }
            }
        }

        public void LoadSizeChips()
        {
            // Chips are built whenever any size data exists, but a single option on a phone hides
            // the size section entirely. With no size data the dropdown button is shown instead.
            if (ViewModel.ItemSizes.Count > 0)
            {
                CreateSizeChipCollection();

                if (ViewModel.ActiveOptions.Count == 1 && TelmeZo.Infrastructure.DeviceDetail.Current.Client.AppMode == TelmeZo.Infrastructure.AppMode.Phone)
                {
                    ToggleSizeSection(ViewStates.Gone);
                }
            }
            else
            {
                sizeChipsContainer.Visibility = ViewStates.Gone;
                _selectSizeButton.Visibility = ViewStates.Visible;
            }
        }

        private void SizeChipButton_Click(object sender, EventArgs e)
        {

            // Update chips and set appearance
            UpdateSizeChipsToSelectedSize(null, sender);
        }

        public void SelectSize(int SelectedSizeIndex)
        {
            // A negative index or missing view model skips straight to the pending-add check at
            // the end. Otherwise ActiveOptions is re-read for the active colour and the option at
            // the index becomes active; if that option has no stock data and an item number
            // exists, ActiveOptions is switched to the item number's list while ActiveOption keeps
            // the chosen entry.
            HideKeyboard();
            if (SelectedSizeIndex > -1 && ViewModel != null)
            {
                ViewModel.ActiveOptions = ViewModel.ItemSizes[ViewModel.ActiveCustomColor?.RawItemNumber ?? ViewModel.ItemNumber];
                ViewModel.ActiveOption = ViewModel.ActiveOptions?.ElementAtOrDefault(SelectedSizeIndex);

                if (ViewModel.ActiveOption?.Stock == null && !string.IsNullOrEmpty(ViewModel.ItemNumber))
                {
                    ViewModel.ItemSizes?.TryGetValue(ViewModel.ItemNumber, out ViewModel.ActiveOptions);
                }
                // Regular items show the stock text under the size, refresh favourites and, for a
                // "ComingSoon" option on a page not already in coming-soon mode, replace the
                // message with "Stock arriving soon."; clearance items hide the stock message.
                if (ViewModel.ClearanceItemInfoItem == null)
                {
                    var selectedStockText = ViewModel.ActiveOption?.Name ?? string.Empty;
                    UpdateChipContainerHeader(sizeHeaderTextView, "Size".Translate(), selectedStockText);
                    UpdateSizeSelectedLabel();

                    CheckFavouritesForAllOptions();


                    stockMessageLabel.Visibility = ViewModel.IsComingSoon ? ViewStates.Gone : ViewStates.Visible;

                    if (ViewModel.ActiveOption?.Stock?.Status == "ComingSoon" && !ViewModel.IsComingSoon)
                    {
                        stockMessageLabel.Text = "Stock arriving soon.".Translate();
                    }
                }
                else
                {
                    stockMessageLabel.Visibility = ViewStates.Gone;
                }


                SetAddToBagVisibilityForStock(ViewModel.ActiveOption);
                thanksGroup.Visibility = ViewStates.Gone;
                _addToBagButton.Visibility = ViewStates.Visible;

                UpdatePrimaryPriceForSaleClearance();

                if (!ViewModel.IsComingSoon)
                {
                    SetAddToBagTextButton();
                }

                // Notified options are keyed by name, option number and colour joined with no
                // separator, so "M", "04" and "Navy" give "M04Navy". A match shows the thanks
                // state without sending another request; otherwise the notify-me view is reset.
                if (ViewModel.IsComingSoon)
                {
                    if (ViewModel.NotifiedOptionNumbers.Contains(ViewModel.ActiveOption?.Name + ViewModel.ActiveOption?.OptionNumber + ViewModel.ActiveCustomColor?.Colour))

                    {
                        SubmitNotifyMe(string.Empty);
                        ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.Submitted;
                    }
                    else
                    {
                        ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.Default;
                        ResetNotifyView();
                    }
                }

                var analyticsDictionary = new Dictionary<object, object>
                {
                    { "pdp_size_select", ViewModel.ActiveOption?.Name },
                    { "pdp_stock_status", ViewModel.ActiveOption?.Stock?.Status ?? string.Empty }
                };
                _analyticsProvider.SendEventToFirebase("PDP", analyticsDictionary);

                // A sold-out option returns here, so a pending add is not resumed; otherwise an
                // add started before a size was chosen is carried out now and the flag cleared.
                if (SetAddToBagVisibilityForStock(ViewModel.ActiveOption))
                {
                    return;
                }
            }

            if (AddToBagSelected)
            {
                AddToBag(false);
                AddToBagSelected = false;
            }
        }

        #endregion

        #region "UI State"

        private void UpdateChipContainerHeader(TextView textView, string containerName, string selectedText)
        {
            // Leaves the header untouched when the selection is null, or when the text view or
            // Context is missing; otherwise it writes name and selection separated by a space, so
            // "Size" and "12" give "Size 12" and an empty selection leaves a trailing space.
            if ((selectedText is not null) && textView is not null && Context is not null)
            {
                textView.Text = containerName + " " + selectedText;
            }
        }


        private void HideAllLayout(bool isClearance)
        {
            // Hides every picker section, the stock message, the thanks group and the email entry,
            // then brings the three headers back for regular items so they stay visible while
            // their containers wait to be loaded; clearance items keep them hidden.
            ToggleFitSection(ViewStates.Gone);
            ToggleColourSection(ViewStates.Gone);
            ToggleSizeSection(ViewStates.Gone);
            stockMessageLabel.Visibility = ViewStates.Gone;
            thanksGroup.Visibility = ViewStates.Gone;

            ToggleNotifyMeView(false);

            fitHeaderTextView.Visibility = isClearance ? ViewStates.Gone : ViewStates.Visible;
            colourHeaderTextView.Visibility = isClearance ? ViewStates.Gone : ViewStates.Visible;
            sizeHeaderTextView.Visibility = isClearance ? ViewStates.Gone : ViewStates.Visible;
        }

        private void ToggleFitSection(ViewStates viewState)
        {
            fitHeaderTextView.Visibility = viewState;
            fitChipsContainer.Visibility = viewState;
            fitSelectButton.Visibility = viewState;
        }


        public async void RequestCountdownTimerEndTime(string itemNumber)
        {
            // Does nothing for a null item number. Otherwise it inserts dashes into the item code,
            // fetches a product-page decision response from the injected service and passes it to
            // that service's countdown timer filter; as an async void method, its exceptions are
            // not returned to the caller.
            if (itemNumber != null)
            {
                var response = await _monetateService.GetDecisionResponse(MonetatePageType.productPage, itemNumber.AddDashesInItemCode());
                _monetateService.FilterCountdownTimerContent(response);
            }
        }

        private void ToggleColourSection(ViewStates viewState)
        {
            colourHeaderTextView.Visibility = viewState;
            colourChipsContainer.Visibility = viewState;
        }

        private void ToggleSizeSection(ViewStates viewState)
        {
            // Also hides or shows both sizing guide controls, so hiding the size section removes
            // them too.
            sizeHeaderTextView.Visibility = viewState;
            sizeChipsContainer.Visibility = viewState;
            _selectSizeButton.Visibility = viewState;
            SizingGuideTxt.Visibility = viewState;
            SizingGuideBtn.Visibility = viewState;
        }

        private void ToggleAdditionalActionsSection(ViewStates viewState)
        {
            _shareButton.Visibility = viewState;
        }

        private void ToggleNotifyMeView(bool show)
        {
            // Showing inflates a fresh email layout on each call, translates its hint and error
            // text, wires typing to EmailTextChanged and the keyboard action to
            // AddToBagButton_Click, prefills the last typed address, then focuses it and opens the
            // soft keyboard. Hiding closes the keyboard while the entry still has its window
            // token, unhooks both handlers, empties the container and drops the reference that
            // HideKeyboard relies on.
            if (show)
            {
                var viewLayout = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.nextlib_notify_me_layout, null);

                NotifyMeEmailTextEntry = viewLayout.FindViewById<EditTextWithCustomFont>(Resource.Id.NotifyMeEmailTextEntry);
                NotifyMeEmailTextEntry.Hint = NotifyMeEmailTextEntry.Hint.Translate();
                NotifyMeEmailTextEntry.InputType = Android.Text.InputTypes.TextVariationEmailAddress;
                NotifyMeEmailTextEntry.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
                NotifyMeEmailTextEntry.OverrideInputConnection = true;
                NotifyMeEmailTextEntry.TextChanged += EmailTextChanged;
                NotifyMeEmailTextEntry.EditorAction += AddToBagButton_Click;
                NotifyMeEmailTextEntry.Text = ViewModel.NotifyMeEmailAddress;

                NotifyMeErrorText = viewLayout.FindViewById<TextView>(Resource.Id.NotifyMeErrorText);
                NotifyMeErrorText.Translate();

                NotifyMeLayoutContainer.AddView(viewLayout);
                NotifyMeLayoutContainer.Visibility = ViewStates.Visible;
                NotifyMeLayoutContainer.RequestLayout();
                Activity.RunOnUiThread(() => {
                    NotifyMeEmailTextEntry.RequestFocus();
                    ((InputMethodManager)Activity.GetSystemService(Context.InputMethodService)).ShowSoftInput(NotifyMeEmailTextEntry, ShowFlags.Implicit); });

            }
            else
            {
                HideKeyboard();
                if (NotifyMeEmailTextEntry != null)
                {
                    NotifyMeEmailTextEntry.TextChanged -= EmailTextChanged;
                    NotifyMeEmailTextEntry.EditorAction -= AddToBagButton_Click;
                }
                NotifyMeLayoutContainer.RemoveAllViews();
                NotifyMeLayoutContainer.Visibility = ViewStates.Gone;
                NotifyMeEmailTextEntry = null;
            }
        }

        private void ShowSizingGuide()
        {
            // ShowNone hides both sizing guide controls; any other value lets the size layout
            // choose between them.
            if (ViewModel?.ShouldShowSizingGuideElement() == Enumerations.SizingGuideVisibility.ShowNone)
            {
                SizingGuideBtn.Visibility = ViewStates.Gone;
                SizingGuideTxt.Visibility = ViewStates.Gone;
            }
            else
            {
                SetSizingGuideImageVisibility();
            }
        }

        private void SetSizingGuideImageVisibility()
        {
            // Dropdown layouts show the image button and chip layouts the text link; with no view
            // model the null-conditional call gives null and both are hidden.
            if (ViewModel?.ShouldShowSizeDropDown() is not null)
            {
                if (ViewModel?.ShouldShowSizeDropDown() == true)
                {
                    SizingGuideBtn.Visibility = ViewStates.Visible;
                    SizingGuideTxt.Visibility = ViewStates.Gone;
                }
                else
                {
                    SizingGuideBtn.Visibility = ViewStates.Gone;
                    SizingGuideTxt.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                SizingGuideBtn.Visibility = ViewStates.Gone;
                SizingGuideTxt.Visibility = ViewStates.Gone;
            }
        }

        private bool IsSuitItem()
        {
            if (ViewModel.SetItems?.Count > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region "Email Handling"

        private void EmailTextChanged(object sender, EventArgs e)
        {
            // Copies each edit into the view model, so the address survives the entry being
            // removed and is refilled the next time the email layout is inflated.
            ViewModel.NotifyMeEmailAddress = NotifyMeEmailTextEntry.Text;

        }

        #endregion

        private void UpdateSummaryDetails()
        {
            if ((ViewModel is null))
            {
                return;
            }

            // The branded-markdown and international-discount flags are each copied only when the
            // other is false, so when both are true neither is written and earlier values stay.
            // HasPriceHistory is only ever set to true here, when the item is discounted in either
            // way and the sub style or colour has history entries. The price history command is
            // rebuilt on each call.
            if (!ViewModel.IsDiscountedOnInternational)
            {
                _productSummaryViewModel.IsBrandedMarkdown = ViewModel.IsBrandedMarkdownItem;
            }

            if (!ViewModel.IsBrandedMarkdownItem)
            {
                _productSummaryViewModel.IsDiscount = ViewModel.IsDiscountedOnInternational;
            }

            _productSummaryViewModel.BrandLabel = ViewModel.LeadStyle?.Brand ?? string.Empty;
            _productSummaryViewModel.TitleLabel = ViewModel.LeadStyle?.Name ?? string.Empty;
            _productSummaryViewModel.PriceLabel = ViewModel.PriceText ?? string.Empty;
            _productSummaryViewModel.WasPriceLabel = ViewModel.WasPrice ?? string.Empty;
            _productSummaryViewModel.ItemNumberLabel = _productSummaryViewModel.SetItemNumberLabel(ViewModel.ActiveCustomColor?.ItemNumber, ViewModel.LeadStyle?.Target) ?? string.Empty;
            _productSummaryViewModel.SaleLabel = ViewModel.IsBrandedMarkdownItem ? "Offer" : string.Empty;

            _productSummaryViewModel.ShowReviewsCommand = ViewModel.ShowReviewsCommand;
            _productSummaryViewModel.ShowPriceHistoryCommand = new RelayCommand(() =>
            {
                PriceHistoryTextView_Click();
            });

            if ((ViewModel.IsBrandedMarkdownItem || ViewModel.IsDiscountedOnInternational)
                && ((ViewModel.ActiveSubStyle?.PriceHistory?.Count() > 0) || (ViewModel.ActiveCustomColor?.PriceHistory?.Count() > 0)))
            {
                _productSummaryViewModel.HasPriceHistory = true;
            }

            if (updateSummary)
            {
                parentPhoneAc?.AddToolbarTitleText(ViewModel.LeadStyle?.Name);
            }
        }

        private void UpdateSummaryDetailsForClearance()
        {
            // Uses the first item option for all pricing. With a price history, the current and
            // original prices come from that option and the history link is enabled; without one,
            // the special offer price is shown and the was-price is not touched. The sizes line
            // joins option names with commas and trims the trailing one, so options S, M and L
            // give "Sizes: S,M,L" when "Sizes: " translates to itself. The button state and text
            // follow the first option's stock.
            if (ViewModel?.ClearanceItemInfoItem is null)
            {
                return;
            }

            // Set first option as lead option for pricing purposes
            var leadSizeOption = ViewModel.ClearanceItemInfoItem.ItemOptions?.FirstOrDefault();

            var itemName = ViewModel.ClearanceItemInfoItem.Name ?? string.Empty;
            _productSummaryViewModel.TitleLabel = itemName;
            _productSummaryViewModel.ItemNumberLabel = ViewModel.ClearanceItemInfoItem.ItemNumber?.AddDashesInItemCode() ?? string.Empty;

            //Update the toolbar title
            parentPhoneAc?.AddToolbarTitleText(itemName);

            if (ViewModel.ClearanceItemInfoItem.History?.PriceHistory != null)
            {
                if (leadSizeOption != null)
                {
                    _productSummaryViewModel.PriceLabel = leadSizeOption.CurrentPriceformattedString();
                    _productSummaryViewModel.WasPriceLabel = leadSizeOption.OriginalPriceFormattedString();
                    _productSummaryViewModel.HasPriceHistory = true;
                    _productSummaryViewModel.ShowPriceHistoryCommand = new RelayCommand(() =>
                                   {
                                       PriceHistoryTextView_Click();
                                   });
                }
            }
            else
            {
                // If no history, we are confirming there is only one price option, so retrieving
                // the special offer price from the first available size option is fine
                _productSummaryViewModel.PriceLabel = leadSizeOption?.SpecialOfferPriceFormattedString();
            }

            _productSummaryViewModel.IsClearance = true;

            // Display Sizes available
            SizesAvailableTextView.Text = "Sizes: ".Translate();

            // Slightly nasty formatting, but it works
            ViewModel.ClearanceItemInfoItem.ItemOptions?.ForEach(n => SizesAvailableTextView.Text += n.Name + ",");
            SizesAvailableTextView.Text = SizesAvailableTextView.Text.TrimEnd(',');
            SizesAvailableTextView.Visibility = ViewStates.Visible;

            if (!string.IsNullOrEmpty(ViewModel.ClearanceItemInfoItem.Composition))
            {
                CompositionTextView.Text = ViewModel.ClearanceItemInfoItem.Composition;
                CompositionTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                CompositionTextView.Visibility = ViewStates.Gone;
            }

            SetAddToBagVisibilityForStock(leadSizeOption);
            SetAddToBagTextButton();
        }

        private void UpdateSizeUI()
        {
            // With a chosen size and a visible header, the stock label, header and dropdown text
            // follow it (the header only for regular items, the dropdown text only in dropdown
            // mode). With no chosen size but a pending add, the red "Please select a size" prompt
            // appears. Coming-soon items then restore the notify-me UI from the view model's
            // status.
            if (ViewModel?.ActiveOption is not null && sizeHeaderTextView.Visibility == ViewStates.Visible)
            {
                UpdateSizeSelectedLabel();
                if (ViewModel.ClearanceItemInfoItem == null)
                {
                    var selectedStockText = ViewModel.ActiveOption?.Name;
                    UpdateChipContainerHeader(sizeHeaderTextView, "Size".Translate(), selectedStockText);
                }
                if (ViewModel.ShouldShowSizeDropDown())
                {
                    _selectSizeButton.Text = ViewModel.ActiveOption.AvailabilityFormattedString(true);
                }
            }
            else if (AddToBagSelected)
            {
                if (ViewModel?.ActiveOption is null)
                {
                    ShowSizeNotSelectedLabel();
                }
            }

            if (ViewModel.IsComingSoon)
            {
                UpdateNotifyMeUI();
            }
        }

        private void ShowSizeNotSelectedLabel()
        {
            // Shown when an add or notify-me press happens with no size; it reuses
            // stockMessageLabel, recoloured red.
            stockMessageLabel.Visibility = ViewStates.Visible;
            stockMessageLabel.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.secondary_red_bright)));
            stockMessageLabel.Text = "Please select a size".Translate();
        }

        private void UpdateSizeSelectedLabel()
        {
            // Coming-soon items leave the label alone; otherwise it shows the chosen option's
            // stock text in the base colour, or nothing.
            if (!ViewModel.IsComingSoon)
            {
                stockMessageLabel.Visibility = ViewStates.Visible;
                stockMessageLabel.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.secondary_base)));
                stockMessageLabel.Text = ViewModel?.ActiveOption?.Stock?.Text ?? string.Empty;
            }
        }

        private void SizingGuideBtn_Click()
        {
            // The button stays disabled until the next OnResume re-enables it. The message carries
            // the item number, the sizing guide visibility and the size selector view model, with
            // the department as target.
            SizingGuideBtn.Enabled = false;
            TelmeZo.Infrastructure.MessageHub.Current.PublishAsync(new SizingGuideSelectedMessage(ViewModel.ItemNumber, ViewModel.ShouldShowSizingGuideElement(), false, _sizeSelectorViewModel) { TargetDept = ViewModel.Department });
            HideKeyboard();
        }

        private void LoadSaleClearanceItemInfo()
        {
            // Everything is hidden first, including share and description actions, then sizes are
            // loaded, and only then is the summary filled, so the first option's button state from
            // UpdateSummaryDetailsForClearance is applied after LoadSizes has set its own.
            HideAllLayout(true);
            //Hiding the additional options for clearance items
            ToggleAdditionalActionsSection(ViewStates.Gone);
            _descriptionAndSizingInfoButton.Visibility = ViewStates.Gone;

            LoadSizes();
            UpdateSummaryDetailsForClearance();
        }

        private void UpdatePrimaryPriceForSaleClearance()
        {
            // For clearance items with a chosen size, the summary price becomes that option's
            // current price; regular items are left alone.
            if (ViewModel?.ClearanceItemInfoItem != null)
            {
                if (ViewModel?.ActiveOption != null)
                {
                    _productSummaryViewModel.PriceLabel = ViewModel?.ActiveOption?.CurrentPriceformattedString() ?? string.Empty;
                }
            }
        }

        private void PriceHistoryTextView_Click()
        {
            // Takes the first non-null history in order: clearance item, active colour, active sub
            // style; an empty list still opens the view. Outside tablet mode a full-screen history
            // fragment is shown, through the tabbed activity when the "AndroidTabBar" feature is
            // active or by replacing the main container and adding to the back stack otherwise;
            // tablets get a popup.
            var priceHistoryList = (ViewModel?.ClearanceItemInfoItem?.History?.PriceHistory ?? ViewModel?.ActiveCustomColor?.PriceHistory ?? ViewModel.ActiveSubStyle?.PriceHistory)?.ToList();

            if (priceHistoryList != null)
            {

                if (TelmeZo.Infrastructure.DeviceDetail.Current.Client.AppMode != TelmeZo.Infrastructure.AppMode.Tablet)
                {
                    var priceHistoryFragment = new SaleClearancePriceHistoryFragment();
                    priceHistoryFragment.PriceHistoryList = priceHistoryList;

                    if (_featureService.IsFeatureActive("AndroidTabBar"))
                    {
                        ((StartTabbedActivity)Activity).Navigate(priceHistoryFragment, addToBackStack: true, tag: nameof(SaleClearancePriceHistoryFragment), fullScreen: true);
                    }
                    else
                    {
                        var transaction = Activity.SupportFragmentManager.BeginTransaction();
                        transaction.SetCustomAnimations(priceHistoryFragment.AnimationResource, 0, 0, priceHistoryFragment.ExitAnimationResource);
                        transaction.Replace(Resource.Id.fragmentContainer, priceHistoryFragment, nameof(SaleClearancePriceHistoryFragment));
                        transaction.AddToBackStack(nameof(SaleClearancePriceHistoryFragment));
                        Activity.SupportFragmentManager.CommitTransactionSafely(transaction);
                    }
                }
                else
                {
                    LaunchPriceHistoryPopUp(priceHistoryList);
                }
            }
        }

        private void UpdateNotifyMeUI()
        {
            // Rebuilds the notify-me state after a size change or reload: Default resets to the
            // "NOTIFY ME" button, WithSelectSizeError also shows the red size prompt, ShownEmail
            // and WithInvalidEmailError reopen the email entry with the submit label, and
            // Submitted shows the thanks state.
            if (ViewModel.NotifyMeUIStatus == Enumerations.NotifyMeUI.Default || ViewModel.NotifyMeUIStatus == Enumerations.NotifyMeUI.WithSelectSizeError)
            {
                ResetNotifyView();
                if (ViewModel.NotifyMeUIStatus == Enumerations.NotifyMeUI.WithSelectSizeError)
                {
                    ShowSizeNotSelectedLabel();
                }
            }
            else
            {
                if (ViewModel.NotifyMeUIStatus == Enumerations.NotifyMeUI.ShownEmail)
                {
                    ToggleNotifyMeView(true);
                    stockArrivingSoon.Text = "Stock arriving soon. Tap Notify Me to be emailed when the item is ready to order".Translate();
                    _addToBagButton.Text = "SUBMIT EMAIL ADDRESS".Translate().ToUpper();
                }
                else if (ViewModel.NotifyMeUIStatus == Enumerations.NotifyMeUI.Submitted)
                {
                    SubmitNotifyMe(string.Empty);
                }
                else if (ViewModel.NotifyMeUIStatus == Enumerations.NotifyMeUI.WithInvalidEmailError)
                {
                    ToggleNotifyMeView(true);
                    _addToBagButton.Text = "SUBMIT EMAIL ADDRESS".Translate().ToUpper();
                }
            }
        }

        private void SubmitNotifyMe(string email)
        {
            // An empty email shows the thanks state without sending a request, which is how
            // already-notified options are redisplayed by SelectSize; a non-empty one is sent
            // through the view model first.
            if (!string.IsNullOrEmpty(email))
            {
                ViewModel.RequestNotifyMe(email);
            }
            thanksGroup.Visibility = ViewStates.Visible;
            _addToBagButton.Text = "NOTIFY ME".Translate().ToUpper();
            ToggleNotifyMeView(false);
            stockMessageLabel.Visibility = ViewStates.Gone;
            stockArrivingSoon.Visibility = ViewStates.Gone;
            HideKeyboard();
        }

        private void AddToBagButton_Click(object sender, EventArgs e)
        {
            // Handler for the email entry's keyboard action, so pressing Done behaves like tapping
            // the button.
            AddToBag(false);

        }

        /// <summary>
        /// The button's text picks the branch. "NOTIFY ME" with a size chosen submits straight away
        /// for logged-in users or opens the email entry; "SUBMIT EMAIL ADDRESS" validates the
        /// session email or the trimmed typed one and either submits or marks the entry red. With
        /// no size on a non-flower item the add is remembered, the size selector opens if the
        /// button still shows its placeholder, and the user is prompted. Otherwise the bag add
        /// starts with a spinner and locked pickers.
        /// </summary>
        public void AddToBag(bool isSideAddToBagClicked)
        {
            // Single-size products have their only option selected first, so they never reach the
            // missing-size branch.
            if (_selectSizeButton.Text == "ONE" || ViewModel?.ActiveOptions?.Count == 1)
            {
                ViewModel.ActiveOption = ViewModel.ActiveOptions.ElementAtOrDefault(0);
                sizeCheckedIndex = 0;
            }

            if (_addToBagButton.Text == "NOTIFY ME".Translate().ToUpper() && ViewModel?.ActiveOption is not null)
            {
                if (!string.IsNullOrEmpty(loggedInUserEmailAddress))
                {
                    SubmitNotifyMe(loggedInUserEmailAddress);
                    ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.Submitted;
                }
                else
                {
                    ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.ShownEmail;
                    ToggleNotifyMeView(true);
                    _addToBagButton.Text = "SUBMIT EMAIL ADDRESS".Translate().ToUpper();
                }
            }
            else if (_addToBagButton.Text == "SUBMIT EMAIL ADDRESS".Translate().ToUpper())
            {
                var email = string.IsNullOrEmpty(loggedInUserEmailAddress) ? ViewModel?.NotifyMeEmailAddress?.Trim() : loggedInUserEmailAddress;
                if (emailValidationProvider.ValidateEmailAddress(email))
                {
                    SubmitNotifyMe(email);

                    if (ViewModel is not null)
                    {
                        ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.Submitted;
                    }
                }
                else
                {
                    NotifyMeErrorText.Visibility = ViewStates.Visible;

                    NotifyMeEmailTextEntry.SetBackgroundResource(Resource.Drawable.textentry_red);

                    if (ViewModel is not null)
                    {
                        ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.WithInvalidEmailError;
                    }
                }
            }
            else if (ViewModel?.ActiveOption is null && ViewModel?.PersonalisedItem.IsFlowersItem() == false)
            {
                // Remembered as a pending add only when the button is not in notify-me mode; a
                // notify-me press without a size instead records WithSelectSizeError, so the red
                // prompt returns when UpdateNotifyMeUI next runs.
                AddToBagSelected = _addToBagButton.Text != "NOTIFY ME".Translate().ToUpper();

                if (AddToBagSelected)
                {
                    if (_selectSizeButton.Text == "Please Choose".Translate() || _selectSizeButton.Text == "Choose Size".Translate())
                    {
                        SizeSelectButton_Click(isSideAddToBagClicked);
                    }
                }

                ShowSizeNotSelectedLabel();

                if (_addToBagButton.Text == "NOTIFY ME".Translate().ToUpper())
                {
                    ViewModel.NotifyMeUIStatus = Enumerations.NotifyMeUI.WithSelectSizeError;
                }

                //Hidekeyboard
                HideKeyboard();
            }
            else
            {
                // Items whose personalised fulfilment type is not "F" listen for the bag to finish
                // updating, which opens the confirmation popup, and LaunchConfirmationPopUp
                // removes the handler again. Exceptions while adding the spinner are ignored, and
                // the view model's add runs only when the "CheckOut" feature is included.
                if (global::TelmeZo.Models.ClientSession.Current?.CurrentSession != null)
                {
                    if (ViewModel?.PersonalisedItem?.FulfilmentType != "F")
                    {
                        global::TelmeZo.Models.ClientSession.Current.CurrentSession.PropertyChanged += CurrentSession_PropertyChanged;
                    }
                }
                try
                {
                    //Adds loading spinner
                    rootConstraintLayout.AddNextLoadingSpinnerConstrainToCenterOf(_addToBagButton, Next.Droid.Platform.Enumerations.NextLoadingSpinnerType.White, false, 0, Resource.Color.secondary_light, pixelDipConverter.GetPixelFromDipsFloat(4));
                }
                catch (Exception)
                { }

                DisableButtons();
                HideKeyboard();

                if ((global::TelmeZo.Models.ClientSession.Current.FeatureIncluded("CheckOut") == true))
                {
                    ViewModel?.AddToBag(isSideAddToBagClicked);
                }
            }

            ShowAddToBagButton();

            ShowEditSection();
        }

        private bool SetAddToBagVisibilityForStock(ItemInfoOption selectedOption)
        {
            // Any status containing "SoldOut" counts, and a null option or missing stock counts as
            // available. Returns whether the option is sold out so callers can stop early.
            var soldOut = selectedOption?.Stock?.Status?.Contains("SoldOut") ?? false;

            SetAddToBagVisibility(!soldOut);

            return soldOut;
        }

        private void SetAddToBagVisibility(bool enabled)
        {

            // The requested state is honoured only when checkout is enabled and, for fulfilment
            // type "F", the Flowers feature is also active; otherwise both controls are disabled
            // at half opacity. For example, with checkout enabled, a non-"F" item and enabled
            // false, both become disabled at 0.5 alpha; with checkout off, enabled true still
            // disables them.
            if ((ViewModel.PersonalisedItem?.FulfilmentType != "F" && _clientSession.IsCheckoutEnabled) || (ViewModel.PersonalisedItem?.FulfilmentType == "F" && _featureService.IsFeatureActive("Flowers") && _clientSession.IsCheckoutEnabled))
            {
                _addToBagButton.Enabled = enabled;
                _selectSizeButton.Enabled = enabled;
                _selectSizeButton.Alpha = enabled ? 1f : 0.5f;
                _addToBagButton.Alpha = enabled ? 1f : 0.5f;

            }
            else
            {
                _addToBagButton.Alpha = 0.5f;
                _addToBagButton.Enabled = false;
                _selectSizeButton.Enabled = false;
                _selectSizeButton.Alpha = 0.5f;
            }
        }

        private void CurrentSession_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to Bag or BagUpdateInProgress changes, and only once no update is in
            // progress; the popup method unsubscribes first, so later bag changes do not reopen
            // it.
            if (e.PropertyName == nameof(global::TelmeZo.Models.ClientSession.Current.CurrentSession.Bag) ||
            e.PropertyName == nameof(global::TelmeZo.Models.ClientSession.Current.CurrentSession.BagUpdateInProgress))
            {
                if (!global::TelmeZo.Models.ClientSession.Current.CurrentSession.BagUpdateInProgress)
                {
                    LaunchConfirmationPopUp();
                }
            }
        }

        private void DisableButtons()
        {
            // Locks the fit and colour pickers and the size button while an add is in flight;
            // EnableButtons, called from AddToBagComplete, unlocks them and also enables the size
            // chips.
            fitChipsContainer.EnableChildren(false);
            fitSelectButton.Enabled = false;
            colourChipsContainer.EnableChildren(false);
            _selectSizeButton.Enabled = false;
        }

        private void EnableButtons()
        {
            fitChipsContainer.EnableChildren(true);
            fitSelectButton.Enabled = true;
            colourChipsContainer.EnableChildren(true);
            _selectSizeButton.Enabled = true;
            sizeChipsContainer.EnableChildren(true);

        }

        private void LaunchPriceHistoryPopUp(IReadOnlyList<PriceHistory> priceHistoryList)
        {
            // Tablet popup: a 300dp-wide window listing the history top to bottom in a vertical
            // RecyclerView, shown as a drop-down from the root container offset by -20dp
            // horizontally and 20dp vertically.
            var contentView = LayoutInflater.From(Context).Inflate(Resource.Layout.price_history_tooltip_layout, null);
            var popupWindow = new PopupWindow(Context);
            popupWindow.SetBackgroundDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.tooltip_white_background));
            popupWindow.Width = pixelDipConverter.GetPixelFromDips(300);
            popupWindow.Height = 200;
            popupWindow.ContentView = contentView;
            popupWindow.Focusable = true;

            var productPageRecyclerView = contentView.FindViewById<RecyclerView>(Resource.Id.productPageDetailPriceHistoryRecyclerView);
            var adapter = new PriceHistoryItemAdapter(Context, priceHistoryList);
            productPageRecyclerView.SetAdapter(adapter);

            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Context);
            linearLayoutManager.Orientation = LinearLayoutManager.Vertical;
            linearLayoutManager.StackFromEnd = false;
            linearLayoutManager.ReverseLayout = false;

            productPageRecyclerView.SetLayoutManager(linearLayoutManager);

            popupWindow.ShowAsDropDown(rootConstraintLayout.FindViewById<LinearLayout>(Resource.Id.productPageRootViewContainer), pixelDipConverter.GetPixelFromDips(-20), pixelDipConverter.GetPixelFromDips(20));
        }

        public void LaunchConfirmationPopUp()
        {
            // Clearance items use the clearance item number and others the active colour's raw
            // item number; the popover opens only when both that and the option number are
            // non-empty, and its success and failure callbacks both run AddToBagComplete.
            global::TelmeZo.Models.ClientSession.Current.CurrentSession.PropertyChanged -= CurrentSession_PropertyChanged;

            var optionNumber = ViewModel?.ActiveOption?.OptionNumber;
            var itemNumber = ViewModel?.ClearanceItemInfoItem is null ?
                ViewModel.ActiveCustomColor.RawItemNumber : ViewModel?.ClearanceItemInfoItem?.ItemNumber;

            if (!string.IsNullOrEmpty(itemNumber) && !string.IsNullOrEmpty(optionNumber))
            {
                var addToBagPopoverHelper = new AddToBagPopoverHelper(this);
                addToBagPopoverHelper.AddToBagCompleteDelegate += AddToBagComplete;
                addToBagPopoverHelper.AddToBagFailedDelegate += AddToBagComplete;
                addToBagPopoverHelper.ShowPopover(itemNumber, optionNumber, string.Empty);
            }
        }

        public void AddToBagComplete()
        {
            // Undoes what the add started: shows the button, removes the spinner and unlocks the
            // pickers, then lets the view model send its add-to-cart event.
            _addToBagButton.Visibility = ViewStates.Visible;
            rootConstraintLayout.RemoveNextLoadingSpinner();
            EnableButtons();
            ViewModel.SendFacebookAddToCartEventIfInitialized();
        }

        private ShoppingBagViewModel GetShoppingBagViewModel()
        {
            // Get the phone fragment first and return the ViewModel, so we always have access to the correct ViewModel
            // regardless of how the fragments get reattached
            return parentPhoneAc?.shoppingBagPhoneFragment?.ViewModel;
        }

        private void ResetNotifyView()
        {
            // Puts the page into notify-me mode: button labelled "NOTIFY ME", share action
            // visible, arriving-soon notice shown in the base colour and any thanks message
            // hidden.
            ShowAddToBagButton();
            _addToBagButton.Text = "NOTIFY ME".Translate().ToUpper();
            ToggleAdditionalActionsSection(ViewStates.Visible);
            stockArrivingSoon.Visibility = ViewStates.Visible;
            stockArrivingSoon.Text = "Stock arriving soon. Tap Notify Me to be emailed when the item is ready to order".Translate();
            stockArrivingSoon.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.secondary_base)));
            thanksGroup.Visibility = ViewStates.Gone;
        }

        public override void DismissActiveDialogue()
        {
            // Closes the email entry and any showing fit dialog; an ObjectDisposedException from a
            // dialog wrapper that has already been disposed is ignored.
            ToggleNotifyMeView(false);
            if (ActiveAlert != null)
            {
                try
                {
                    if (ActiveAlert.IsShowing)
                    {
                        ActiveAlert.Dismiss();
                    }
                }
                catch (ObjectDisposedException)
                { }
            }
        }

        public override void HideKeyboard()
        {
            // Hides the keyboard only when the notify-me email entry is attached to a window,
            // using its token; other focused fields are not handled here.
            var imm = Activity?.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if (imm != null)
            {
                if (NotifyMeEmailTextEntry?.WindowToken != null)
                    imm?.HideSoftInputFromWindow(NotifyMeEmailTextEntry?.WindowToken, HideSoftInputFlags.None);
            }
        }

        public void CheckIfFavouriteWithNoOption(CustomColor color)
        {
            if (color != null)
            {
                _favouritesDataContext.UpdateFavouritePropertyWhenNoOption(color);
            }
        }

        public void CheckFavouritesForAllOptions()
        {
            // Refreshes favourite flags across all options of the view model; called on start and
            // after each size selection.
            if (ViewModel != null)
            {
                _favouritesDataContext.UpdateFavouritePropertyForPDP(ViewModel);
            }
        }

        private void ShowAddToBagButton()
        {
            // The add-to-bag button's visibility always comes from the view model's
            // ShouldShowAddToBagButton flag.
            _addToBagButton.Visibility = ViewModel.ShouldShowAddToBagButton ? ViewStates.Visible : ViewStates.Gone;
        }

        public void AddToBagOrLaunchSizeSelector()
        {
            // More than one option needs a choice, so the selector opens; with zero or one option
            // the add is attempted directly, and AddToBag selects a single option itself. Both
            // paths mark the action as coming from the side add-to-bag.
            if (ViewModel?.ActiveOptions?.Count > 1)
            {
                SizeSelectButton_Click(isSideAddToBagClicked: true);
            }
            else
            {
                AddToBag(isSideAddToBagClicked: true);
            }
        }

        private void ShowEditSection()
        {
            // The personalisation section follows ShouldShowNonLivePersonalisationSection. On API
            // level 28 (BuildVersionCodes.P) a portal message built from the item, active option
            // and lead style is published instead, after which the flag is cleared and the
            // add-to-bag button shown again; ActiveOption must be set for that message. On other
            // levels a PersonalisedItemFragment is placed in the section through the activity's
            // fragment manager, with side margins removed for fulfilment type "F".
            personalisedItemMainLayout.Visibility = ViewModel.ShouldShowNonLivePersonalisationSection ? ViewStates.Visible : ViewStates.Gone;
            if (ViewModel.ShouldShowNonLivePersonalisationSection)
            {
                if (Build.VERSION.SdkInt == BuildVersionCodes.P)
                {
                    TelmeZo.Infrastructure.MessageHub.Current.PublishAsync(new LaunchPersonalisationPortalMessage()
                    {
                        ItemNumber = ViewModel.ClearanceItemInfoItem is not null ? ViewModel.ClearanceItemInfoItem.ItemNumber : ViewModel.ActiveCustomColor?.ItemNumber ?? ViewModel.LeadStyle.Target,
                        OptionNumber = ViewModel.ActiveOption.OptionNumber,
                        Chain = ViewModel.LeadStyle.Chain,
                        IsPersonalised = ViewModel.LeadStyle.Personalisation,
                        PersonalisedGiftTheme = ViewModel.LeadStyle.PersonalisedGiftTheme,
                        DDFulfiller = ViewModel.PersonalisedItem?.DDFulfiller,
                        ItemPrice = ViewModel.ActiveOption.Price,
                        ItemDescription = ViewModel.LeadStyle.Name,
                        FulfilmentType = ViewModel.LeadStyle.FulfilmentType,
                    });
                    ViewModel.ShouldShowNonLivePersonalisationSection = false;
                    ViewModel.ShouldShowAddToBagButton = true;
                    ShowAddToBagButton();
                }
                else
                {
                    var personalisedItemFragment = new PersonalisedItemFragment(this);
                    personalisedItemFragment.ViewModel.Init(ViewModel.PersonalisedItem);
                    Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.personalisedItemMainLayout, personalisedItemFragment).Commit();

                    if (ViewModel.PersonalisedItem?.FulfilmentType == "F")
                    {
                        var newParams = personalisedItemMainLayout.LayoutParameters as ConstraintLayout.LayoutParams;
                        if (newParams is not null)
                        {
                            newParams.MarginStart = 0;
                            newParams.MarginEnd = 0;
                            personalisedItemMainLayout.LayoutParameters = newParams;
                        }
                    }
                    personalisedItemMainLayout.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                personalisedItemMainLayout.Visibility = ViewStates.Gone;
            }
        }

        private void SetAddToBagTextButton()
        {
            // Text from the first "(" to the end is drawn in a light custom typeface span, so for
            // "ADD (1)" the span covers positions 4 to 7; without a bracket the plain text is set.
            // Nothing happens when the fragment has no Context.
            var context = Context;
            if (context is not null)
            {
                var buttonText = ViewModel?.AddToBagButtonText ?? string.Empty;

                if (buttonText.Contains("("))
                {
                    var index = buttonText.IndexOf("(");
                    var cs = new SpannableString(buttonText);
                    cs.SetSpan(new TypefaceSpanWithCustomFont("Fonts/AzoSans-Light.otf", context.Assets), index, buttonText.Length, SpanTypes.ExclusiveExclusive);
                    _addToBagButton.SetText(cs, Android.Widget.TextView.BufferType.Spannable);
                }
                else
                {
                    _addToBagButton.Text = ViewModel?.AddToBagButtonText;
                }
            }
        }

        public void AddedToBag()
        {
            // Lets the view model record the personalised add, then restores the page as after a
            // normal add and re-evaluates the button and personalisation section.
            ViewModel.AddedNonLivePersonalisedItemToBag();
            AddToBagComplete();
            ShowAddToBagButton();
            ShowEditSection();
        }

        private void UpdateSizeChipsToSelectedSize(int? selectedSizeIndex, object sender = null)
        {
            // Takes the chip from the index when given, otherwise from the tapped sender. On a
            // tap, ActiveOption still holds the previous size at this point, so the old chip
            // regains the look matching that size's stock; through ConfirmSelectedSize the option
            // has already been replaced. After SelectSize applies the new size, a sold-out size
            // gets the out-of-stock look on the new chip, and a visible personalisation section is
            // made invisible while keeping its space.
            var selectedSizeChipButton = selectedSizeIndex is not null ? (ChipTextButton)sizeChipsContainer.GetChildAt(selectedSizeIndex.Value) : (ChipTextButton)sender;

            if (previousSelectedSizeChipButton != selectedSizeChipButton)
            {

                if (ViewModel.ActiveOption?.Stock?.Status == "SoldOut")
                {
                    previousSelectedSizeChipButton?.SetOutOfStockAppearance(false);
                }
                else
                {
                    previousSelectedSizeChipButton?.SetSelectedAppearance(false);
                }


                selectedSizeChipButton.SetSelectedAppearance(true);
                previousSelectedSizeChipButton = selectedSizeChipButton;

                SelectSize((int)selectedSizeChipButton.Tag);

                if (ViewModel.ActiveOption?.Stock?.Status == "SoldOut")
                {
                    selectedSizeChipButton.SetOutOfStockAppearance(true);
                }


                if (personalisedItemMainLayout.Visibility == ViewStates.Visible)
                {
                    personalisedItemMainLayout.Visibility = ViewStates.Invisible;
                }
            }
        }
    }
}
