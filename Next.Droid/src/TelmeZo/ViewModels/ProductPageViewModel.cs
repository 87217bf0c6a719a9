/*
 * Drives a product detail page: it loads catalogue content by item number or page reference, or
 * uses a supplied clearance item, then works out the lead product and the active style, sub-style
 * and colour. It turns that choice into image, zoom and thumbnail URL lists, cell objects for the
 * view, and analytics events. InitAsync is the entry point: with no content it calls
 * GetContentForNonSaleItem, which stores Content and then runs ProcessContentAsync.
 * ProcessContentAsync derives Styles and suit set items, calls LoadProductData, picks the active
 * colour and finally awaits LoadMonetateContentAsync for recommendations, banner and countdown.
 * Most lookups read the first department, collection, story, spread and shot of Content through
 * Spread and DefaultShot. A clearance item bypasses that path and uses its own media.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BranchXamarinSDK;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Messages.Monetate;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace TelmeZo.ViewModels;

public class ProductPageViewModel : BaseViewModel
{
    private readonly ILoggingProvider _loggingProvider;
    private readonly IExponeaTrackingService _exponeaTrackingService;
    private readonly IMonetateService _monetateService;
    private readonly IFeatureService _featureService;
    private readonly IAnalyticsService _analytics;
    private readonly IFirebaseStrings _firebaseStrings;
    private readonly IAppValueProvider _valueProvider;
    private readonly IStringProvider _stringProvider;
    private readonly ITranslationProvider _translationProvider;
    private readonly ICatalogueService _catalogueService;
    private readonly IAkamaiImageryHelper _akamaiImageryHelper;
    private readonly IItemCodeFormatProvider _itemCodeFormatProvider;

    /// <summary>
    /// First entry of Styles, set in ProcessContentAsync; UpdateActiveSubStyle searches only this
    /// style's sub-styles.
    /// </summary>
    private ProductStyle activeStyle;

    /// <summary>
    /// Sub-style that holds the active colour. It is set when ProcessContentAsync finds the colour
    /// matching ItemNumber, or by fit in UpdateActiveSubStyle, and its Colours list is what
    /// UpdateActiveColour searches.
    /// </summary>
    private SubStyle _activeSubStyle;

    /// <summary>
    /// Colour whose item number matches the page; when set, its item number takes precedence over
    /// LeadProductWithDash for recommendation and countdown requests, and its media feeds
    /// UpdateTitleAndImages.
    /// </summary>
    private CustomColor _activeColour;

    /// <summary>
    /// Item codes already requested, so FetchImagesForItemCode fetches each code at most once.
    /// InitAsync clears it, and GetContentForNonSaleItem seeds it with ItemNumber when it fetches
    /// by item code. Matching is exact, so "AB-123" and "AB123" count as different codes.
    /// </summary>
    private List<string> updatedItemColourCodes;
    
    private List<string> _zoomImageUrls;

    private ReviewResponse reviewResponse;
    private List<ProductStyle> styles;

    /// <summary>
    /// Source of the most recent LoadMonetateContentAsync call; each new call cancels the previous
    /// one so a slower, older response is dropped instead of overwriting newer data.
    /// </summary>
    private CancellationTokenSource _monetateContentCts;
    public CustomisedItemEditType CustomisedItemEditType { get; set; }
    /// <summary>
    /// These three flags are static, so their values are shared by every instance of the view model
    /// and outlive any single page.
    /// </summary>
    public static bool StyleWithExpanded { get; set; }
    public static bool? SpreadExpanded { get; set; }
    public static bool? IntellegentRecommendationsExpanded { get; set; }
    
    public string ImageBaseURL { get; set; }
    public string SpreadUrl { get; set; }
    
    public string LeadProduct { get; set; }
    public bool IsLandscape { get; set; }
    public string LeadProductWithDash { get; set; }
    public bool IsStyleWith { get; set; }
    public string SearchTarget { get; set; }
    /// <summary>
    /// Height-to-width ratio of the banner image, set by MonetateBannerLoadComplete once the banner
    /// image has been preloaded.
    /// </summary>
    public float MonetateBannerRatio { get; set; }

    public string OriginalLeadProduct { get; set; }
    /// <summary>
    /// Set by DetermineInitialLeadProduct; LoadProductData calls that method only while this is
    /// false, so the lead product is worked out once per view model unless this is reset.
    /// </summary>
    public bool InitialLeadSet { get; set; }

    public ProductStyle CurrentSelectedStyle { get; set; }
    public SourceContextType Source { get; set; }

    /// <summary>
    /// When true, ShouldShowPlaceholderView returns false even if all placeholder data is present.
    /// </summary>
    public bool ImageIsNotValid { get; set; }

    public bool IsSuitsItem { get; set; }

    public List<string> ZoomImageUrls
    {
        // When the field is null, a new empty list is returned on each read, so items added to
        // that returned list are not kept.
        get => _zoomImageUrls ?? new List<string>();
        set => RaiseAndUpdate(ref _zoomImageUrls, value);
    }

    public List<string> ImageUrls { get; set; }
    public List<string> ZoomImageThumbnailUrls { get; set; }

    #region Placeholders

    private string placeholderTitle;
    /// <summary>
    /// These getters turn null into an empty string, so ShouldShowPlaceholderView only needs to
    /// test for empty values.
    /// </summary>
    public string PlaceholderTitle { get => placeholderTitle ?? string.Empty; set => placeholderTitle = value; }

    private string placeholderPrice;
    public string PlaceholderPrice { get => placeholderPrice ?? string.Empty; set => placeholderPrice = value; }

    private string placeholderItemNumber;
    public string PlaceholderItemNumber { get => placeholderItemNumber ?? string.Empty; set => placeholderItemNumber = value; }

    public object PlaceholderImageData { get; set; }

    /// <summary>
    /// Stores the values that ShouldShowPlaceholderView checks; passing null or empty text for any
    /// of them disables the placeholder.
    /// </summary>
    public void AddPlaceholder(string productTitleText, string productPriceText, string productItemNumberText, object productImageData)
    {
        PlaceholderTitle = productTitleText;
        PlaceholderPrice = productPriceText;
        PlaceholderItemNumber = productItemNumberText;
        PlaceholderImageData = productImageData;
    }

    /// <summary>
    /// True only when title, price and item number are all non-empty, image data is non-null and
    /// ImageIsNotValid is false.
    /// </summary>
    public bool ShouldShowPlaceholderView()
    {
        return !string.IsNullOrEmpty(PlaceholderTitle) && !string.IsNullOrEmpty(PlaceholderPrice) && !string.IsNullOrEmpty(PlaceholderItemNumber) && PlaceholderImageData != null && !ImageIsNotValid;
    }

    #endregion

    public ReviewResponse ReviewResponse { get => reviewResponse; set => RaiseAndUpdate(ref reviewResponse, value); }
    public Task<ReviewResponse> ReviewResponseTask { get; set; }
    public string ProductId { get; set; }
    public string SortBy { get; set; }
    public int PageNumber { get; set; }
    public List<ProductStyle> Styles { get => styles; private set => RaiseAndUpdate(ref styles, value); }

    private MonetateBannerContentData bannerContent;

    private string countdownEndTime;

    private Content content;
    private ClearanceItemInfoItem clearanceItemInfoItem;
    private bool showReviewsHeader;
    private bool hideBrowseCollections;
    private string description;

    /// <summary>
    /// Only the image URL is compared, so a new banner with the same ImageURL is ignored even if
    /// its other fields differ; this also stops MonetateBannerLoadComplete from re-raising for the
    /// banner it was preloaded from.
    /// </summary>
    public MonetateBannerContentData BannerContent
    {
        get => bannerContent;
        set
        {
            if (value?.ImageURL != bannerContent?.ImageURL)
            {
                bannerContent = value;
                RaiseAndUpdate(ref bannerContent, value);
            }
        }
    }

    /// <summary>
    /// Null or empty values are ignored, so the last non-empty end time stays in place.
    /// </summary>
    public string CountdownEndTime
    {
        get => countdownEndTime;
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                countdownEndTime = value;
                RaiseAndUpdate(ref countdownEndTime, value);
            }
        }
    }

    /// <summary>
    /// A value with RequestFailed set is dropped and the previous content is kept; null is
    /// accepted, because null?.RequestFailed is not true.
    /// </summary>
    public Content Content
    {
        get => content;
        set
        {
            if (value?.RequestFailed != true)
            {
                RaiseAndUpdate(ref content, value);
            }
        }
    }

    /// <summary>
    /// No change notification is raised here. A non-null item writes the contentProcessed field
    /// directly, so ContentProcessed reads true without notifying; setting null does not reset it.
    /// </summary>
    public ClearanceItemInfoItem ClearanceItemInfoItem
    {
        get => clearanceItemInfoItem;
        set
        {
            clearanceItemInfoItem = value;
            if (clearanceItemInfoItem != null) contentProcessed = true;
        }
    }
    public bool ShowReviewsHeader { get => showReviewsHeader; private set => RaiseAndUpdate(ref showReviewsHeader, value); }
    /// <summary>
    /// Computed on each read, so it follows ClearanceItemInfoItem without its own notification.
    /// </summary>
    public bool ShowDescriptionHeader => ClearanceItemInfoItem != null;
    public bool HideBrowseCollections { get => hideBrowseCollections; private set => RaiseAndUpdate(ref hideBrowseCollections, value); }
    public string Description { get => description; set => RaiseAndUpdate(ref description, value); }
    private bool noContentFound;
    public bool NoContentFound
    {
        get => noContentFound; set => RaiseAndUpdate(ref noContentFound, value);
    }
    public string PageReference { get; set; }
    public List<SetItem> SetItems { get; set; }
    public string ItemNumber { get; set; }
    public string SelectedColor { get; set; }
    public bool InitRequired { get; set; } = true;
    public bool IsFavourite { get; set; }
    public bool FavouritingActive { get; set; }
    public Func<string, string, string, bool> FavFunction { get; set; }
    public string SpreadImageUrl { get; set; }
    public Favourite FavouriteDetails { get; set; }

    /// <summary>
    /// Static, so its value is shared across all product pages.
    /// </summary>
    public static bool RefreshPDPPage { get; set; } = true;

    /// <summary>
    /// Takes the first element at every level; a null or empty level anywhere along the chain
    /// yields null, which then flows into DefaultShot and most lookups below.
    /// </summary>
    public Spread Spread => Content?.Departments?.FirstOrDefault()?.Collections?.FirstOrDefault()?.Stories?.FirstOrDefault()?.Spreads?.FirstOrDefault();
    public Shot DefaultShot => Spread?.Shots?.FirstOrDefault();
    /// <summary>
    /// Style targets are compared with ItemCodeComparer.Default rather than plain equality; when
    /// Styles is null the result is an empty sequence, not null.
    /// </summary>
    public IEnumerable<ProductStyle> DefaultStylesWithoutLead => Styles?.Where(s => !ItemCodeComparer.Default.Equals(s.Target, LeadProductWithDash)) ?? Enumerable.Empty<ProductStyle>();
    /// <summary>
    /// List.Find returns null when no style's target matches LeadProductWithDash.
    /// </summary>
    public ProductStyle LeadProductStyle => Styles?.Find(s => ItemCodeComparer.Default.Equals(s.Target, LeadProductWithDash));
    public string ProductName { get => productName; set => RaiseAndUpdate(ref productName, value); }
    public string BrandLabel { get => brandLabel; set => RaiseAndUpdate(ref brandLabel, value); }
    public List<ProductCellObject> ProductData { get => productData; set => RaiseAndUpdate(ref productData, value); }
    public string CollectionImageUrl { get => collectionImageUrl; set => RaiseAndUpdate(ref collectionImageUrl, value); }
    public bool ShowStyleWith { get => showStyleWith; set => RaiseAndUpdate(ref showStyleWith, value); }
    public bool ContentProcessed { get => contentProcessed; set => RaiseAndUpdate(ref contentProcessed, value); }
    private bool contentProcessed;
    public List<MonetateRecommendationList> IntelRecsItems { get => intelRecsItems; set => RaiseAndUpdate(ref intelRecsItems, value); }
    private List<MonetateRecommendationList> intelRecsItems;
    /// <summary>
    /// Scales a given width by the stored ratio; for example width 400 with ratio 0.25 gives a
    /// height of 100, and before any banner has loaded the ratio is 0, so the height is 0.
    /// </summary>
    public float GetMonetateBannerHeight(float width) => width * MonetateBannerRatio;
    /// <summary>
    /// Set by GetContentForNonSaleItem to the Personalisation value "Y" when any style carries it,
    /// otherwise null.
    /// </summary>
    public string IsCustomisedItem { get => isCustomisedItem; set => RaiseAndUpdate(ref isCustomisedItem, value); }

    private string isCustomisedItem;
    private string productName;
    private string brandLabel;
    private List<ProductCellObject> productData;
    private string collectionImageUrl;
    private bool showStyleWith;
    public bool IsBrandedMarkdownItem { get; set; }

    public ProductPageViewModel(
        ILoggingProvider loggingProvider,
        IClientSession clientSession,
        IAppValueProvider valueProvider,
        IStringProvider stringProvider,
        ITranslationProvider translationProvider,
        IAnalyticsService analyticsService,
        IFirebaseStrings firebaseStrings,
        IMonetateService monetateService,
        IFeatureService featureService,
        IExponeaTrackingService exponeaTrackingService,
        ICatalogueService catalogueService,
        IAkamaiImageryHelper akamaiImageryHelper,
        IItemCodeFormatProvider itemCodeFormatProvider)
    {
        _loggingProvider = loggingProvider;
        _analytics = analyticsService;
        _firebaseStrings = firebaseStrings;
        _monetateService = monetateService;
        _featureService = featureService;
        _exponeaTrackingService = exponeaTrackingService;
        _valueProvider = valueProvider;
        _stringProvider = stringProvider;
        _translationProvider = translationProvider;
        _catalogueService = catalogueService;
        _akamaiImageryHelper = akamaiImageryHelper;
        _itemCodeFormatProvider = itemCodeFormatProvider;

        ScreenName = "Product Page";

        ImageUrls = new List<string>();
        ZoomImageUrls = new List<string>();
        ZoomImageThumbnailUrls = new List<string>();
        updatedItemColourCodes = new List<string>();

        // Starting value only; ProcessContentAsync and LoadMonetateContentAsync overwrite it once
        // content and recommendations arrive.
        ShowStyleWith = _valueProvider.DisplayPdpStyleWith;
    }

    /// <summary>
    /// FileName is used as a format string whose placeholder receives an image type. Paths
    /// containing "/itemimages/" (checked lower-cased) get "AltItemShot", all others "shotview".
    /// For example "…/{0}/abc.jpg" becomes "…/shotview/abc.jpg". CreateZoomAndThumbnailUrls later
    /// rewrites these segments.
    /// </summary>
    private string FormatImageUrl(MediaItem mediaItem)
    {
        return mediaItem.FileName.ToLower().Contains("/itemimages/") ? string.Format(mediaItem.FileName, "AltItemShot") : string.Format(mediaItem.FileName, "shotview");
    }

    /// <summary>
    /// The clearance path only sets the name. Otherwise it fixes the lead product on first use,
    /// names the page after the default shot's first style, and sends two Firebase events and one
    /// Exponea view event for that style. Both paths tag a Branch view event and rebuild
    /// ProductData. ProcessContentAsync calls this before choosing the active colour, so these
    /// events describe the first style rather than the selected colour.
    /// </summary>
    public void LoadProductData()
    {
        if (ClearanceItemInfoItem != null)
        {
            ProductName = ClearanceItemInfoItem.Name;
        }
        else
        {

            if (!InitialLeadSet)
            {
                DetermineInitialLeadProduct();
            }

            var defaultShot = DefaultShot;
            ProductName = defaultShot?.Styles?.FirstOrDefault()?.Name;

            var items = new List<BagItem>();
            // GetBagItemForStyle accepts a null style and fills empty strings and zero prices, so
            // a page without styles still sends an item.
            items.Add(GetBagItemForStyle(defaultShot?.Styles?.FirstOrDefault()));
            var itemDataForEvent = new Dictionary<object, object>();
            itemDataForEvent.Add(_firebaseStrings.Currency, Models.ClientSession.Current.AppConfig?.CurrencyCode ?? "");
            // The title_type value depends on a feature flag: "styled" when
            // PdpDetailedSearchDescription is active, otherwise "standard".
            itemDataForEvent.Add("title_type", (_featureService.IsFeatureActive("PdpDetailedSearchDescription") ? "styled" : "standard"));
            _analytics.SendEventToFirebase(_firebaseStrings.ViewItem, "View PDP Item", items, itemDataForEvent);
            _analytics.SendEventToFirebase(_firebaseStrings.SelectItem, "PLP Selected Item", items);

            // GenerateProductItem returns null when ItemNumber is empty, and that null is what
            // ExponeaProduct receives here.
            var item = GenerateProductItem();
            var exponeaProduct = new ExponeaProduct(item, defaultShot?.Styles?.FirstOrDefault());
            // A department reported as "NOT_IN_USE" is renamed to "unavailable" before the view
            // event is tracked.
            if (exponeaProduct.ProductDepartment == "NOT_IN_USE")
            {
                exponeaProduct.ProductDepartment = "unavailable";
            }
            _exponeaTrackingService.TrackViewItemEvent(exponeaProduct);
        }

        _analytics.TagEvent(BranchEventType.VIEW_ITEM);
        ProductData = CreateCellObjects();
        SendProductViewingToGA();
    }

    /// <summary>
    /// Compares fits with Equals against every sub-style of the active style; each match reassigns
    /// the active sub-style and sends its own Firebase event, so the last matching sub-style wins.
    /// Nothing happens when either the active style's sub-styles or the argument is null.
    /// </summary>
    public void UpdateActiveSubStyle(SubStyle subStyle)
    {
        if (activeStyle?.SubStyle != null && subStyle != null)
        {
            foreach (var styleSubStyle in activeStyle?.SubStyle)
            {
                if (styleSubStyle.Fit.Equals(subStyle.Fit))
                {
                    _activeSubStyle = styleSubStyle;
                    _analytics.SendEventToFirebase("PDP", "pdp_fit_select", _activeSubStyle?.Fit ?? "Undefined");
                }
            }
        }
    }

    /// <summary>
    /// Acts only when an active colour with a Colour value already exists. It looks in the active
    /// sub-style for the colour with the same RawItemNumber, makes it active, starts a
    /// recommendation reload and stops at the first match.
    /// </summary>
    public void UpdateActiveColour(CustomColor selectedCustomColor)
    {
        if (_activeColour?.Colour != null && selectedCustomColor != null)
        {
            foreach (var customColor in _activeSubStyle?.Colours)
            {
                if (customColor.RawItemNumber == selectedCustomColor.RawItemNumber)
                {
                    _activeColour = customColor;
                    // Not awaited; the cancellation source inside LoadMonetateContentAsync
                    // discards results from an older call if a newer one starts.
                    LoadMonetateContentAsync(_activeColour?.ItemNumber ?? LeadProductWithDash, MonetatePageType.product).FireAndForget();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// For a clearance item the shown images come from the media base URL with "/iphonezoom/"
    /// swapped for "/sale/" (case-insensitive), while zoom images keep the original base, so
    /// "…/iphonezoom/" + "a.jpg" shows "…/sale/a.jpg" and zooms "…/iphonezoom/a.jpg". Thumbnails
    /// are not rebuilt on that path. Otherwise the title, brand and images come from the active
    /// style and colour.
    /// </summary>
    public void UpdateTitleAndImages()
    {
        if (ClearanceItemInfoItem != null)
        {
            var baseSaleUrl = ClearanceItemInfoItem.Media.ImageBaseUrl.Replace("/iphonezoom/", "/sale/", StringComparison.OrdinalIgnoreCase);
            ImageUrls = ClearanceItemInfoItem.Media.MediaItems.Select(mi => baseSaleUrl + mi.FileName).ToList() ?? new List<string>();
            ZoomImageUrls = ClearanceItemInfoItem.Media.MediaItems.Select(mi => ClearanceItemInfoItem.Media.ImageBaseUrl + mi.FileName).ToList() ?? new List<string>();
        }
        else
        {
            ProductName = activeStyle?.Name ?? string.Empty;
            BrandLabel = activeStyle?.Brand ?? string.Empty;

            var altImages = _activeColour?.AltImageImageURLs?.ToList() ?? new List<string>();
            var mediaImages = _activeColour?.Media?.MediaItems?.Select(mi => FormatImageUrl(mi))?.ToList() ?? new List<string>();
            ImageUrls = MergeMediaAndAltImages(mediaImages, altImages);
            CreateZoomAndThumbnailUrls();
        }
    }

    /// <summary>
    /// Builds zoom and thumbnail URLs from each shown image by path-segment swaps, so all three
    /// lists stay index-aligned. For example "…/shotview/a.jpg" gives zoom "…/shotzoom/a.jpg" and
    /// thumbnail "…/minishot/a.jpg". Thumbnails are cleared first even when ImageUrls is null, in
    /// which case ZoomImageUrls keeps its previous contents.
    /// </summary>
    private void CreateZoomAndThumbnailUrls()
    {
        var zoomUrls = new List<string>();
        ZoomImageThumbnailUrls.Clear();
        if (ImageUrls != null)
        {
            foreach (var item in ImageUrls)
            {
                zoomUrls.Add(item.Replace("/shotview/", "/shotzoom/", StringComparison.OrdinalIgnoreCase).Replace("/AltItemShot/", "/AltItemZoom/", StringComparison.OrdinalIgnoreCase));
                ZoomImageThumbnailUrls.Add(item.Replace("/shotview/", "/minishot/", StringComparison.OrdinalIgnoreCase).Replace("/AltItemShot/", "/AltItemThumb/", StringComparison.OrdinalIgnoreCase));
            }

            // Assigned through the property so RaiseAndUpdate can notify the view.
            ZoomImageUrls = zoomUrls;
        }
    }

    /// <summary>
    /// Out-of-range positions are ignored. The thumbnail is removed before the zoom image because
    /// RemoveZoomThumbnail only acts while both lists still have the same count; reversing the
    /// order would leave the thumbnail in place.
    /// </summary>
    public void RemoveZoomImageAndThumbnail(int position)
    {
        if (ZoomImageUrls == null)
        {
            return;
        }
        
        if (position >= 0 && position < ZoomImageUrls.Count)
        {
            RemoveZoomThumbnail(position);

            var zoomList = ZoomImageUrls;
            zoomList.RemoveAt(position);
            // The same list instance is assigned back through the property so the change goes
            // through RaiseAndUpdate.
            ZoomImageUrls = zoomList;
        }
    }

    /// <summary>
    /// Removes a thumbnail only while the thumbnail and zoom lists have equal length, keeping them
    /// aligned; if they already differ, thumbnails are left untouched.
    /// </summary>
    private void RemoveZoomThumbnail(int position)
    {
        if (ZoomImageThumbnailUrls == null)
        {
            return;
        }

        if (ZoomImageUrls.Count == ZoomImageThumbnailUrls.Count && position < ZoomImageThumbnailUrls.Count)
        {
            ZoomImageThumbnailUrls.RemoveAt(position);
        }
    }
    
    /// <summary>
    /// Declared async void, so callers cannot await it or observe its exceptions. The item code is
    /// recorded before the request, so a failed fetch is not retried until InitAsync clears the
    /// record.
    /// </summary>
    public async void FetchImagesForItemCode(string itemCode)
    {
        if (updatedItemColourCodes.Contains(itemCode))
        {
            return;
        }
        updatedItemColourCodes.Add(itemCode);
        
        var contentTask = _catalogueService.GetContentFromItemCodeAsync(itemCode);
        await TaskRunner.RunSafe(contentTask);

        // Result is read only after faulted and cancelled states are ruled out, because reading
        // Result of a faulted task throws.
        if (contentTask.IsCompleted && !contentTask.IsFaulted && !contentTask.IsCanceled && contentTask.Result != null && !contentTask.Result.RequestFailed)
        {
            var c = contentTask?.Result;
            // Searches every colour of every sub-style of the first shot's styles for one whose
            // item number, with dashes removed, equals the requested code with dashes removed.
            var sc = c?.Departments?.FirstOrDefault()?.Collections?.FirstOrDefault()?.Stories?.FirstOrDefault()?.Spreads?.FirstOrDefault()?.Shots?.FirstOrDefault()?.Styles?.SelectMany(s => s.SubStyle).SelectMany(ss => ss.Colours).FirstOrDefault(colour => colour.ItemNumber?.RemoveDashesInItemCode() == itemCode.RemoveDashesInItemCode());
            if (sc != null)
            {
                // The active colour is updated only while it still belongs to the active
                // sub-style's colour list.
                if (_activeSubStyle != null && _activeSubStyle.Colours.IndexOf(_activeColour) >= 0)
                {
                    UpdateActiveColour(sc);
                }

                // The first valid image type containing "view" (case-insensitive) fills the
                // placeholder in each media file name; if there is none, the placeholder is filled
                // with null.
                var imageType = sc.Media?.ValidImageTypes?.FirstOrDefault(i => i.ToLower().Contains("view"));
                var altImages = sc.AltImageImageURLs?.ToList() ?? new List<string>();
                var mediaImages = sc.Media?.MediaItems?.Select(mi => string.Format(mi.FileName, imageType)).ToList();
                var images = MergeMediaAndAltImages(mediaImages, altImages);
                // Images are replaced only when the count differs, so a new list of the same
                // length leaves the current images and zoom lists unchanged.
                if (ImageUrls.Count() != images.Count())
                {
                    ImageUrls = images;
                    CreateZoomAndThumbnailUrls();
                }
            }
        }
        else if (contentTask.IsFaulted || contentTask.IsCanceled || contentTask.Result?.RequestFailed != false)
        {
            NoContentFound = true;
            _loggingProvider.TrackEvent("Product Page", ItemNumber, null, "Content Issue", "", "");
            _analytics.SendEventToFirebase("content_error", "error_content_type", ItemNumber);
        }

    }

    /// <summary>
    /// Returns media images followed by alt images, minus every alt image whose last path segment
    /// (dashes removed) matches a media image's last segment. For example media
    /// "…/shotview/abc1.jpg" with alt "…/x/abc1.jpg" and "…/x/abc2.jpg" keeps the media image and
    /// only the abc2 alt. If either list is null the result is empty even when the other has
    /// images. Each URL is finally passed through ConvertImageUrlToAkamai.
    /// </summary>
    public List<string> MergeMediaAndAltImages(List<string> mediaImages, List<string> altImages)
    {
        var validImages = new List<string>();
        var checkValidList = new List<string>();
        if (mediaImages is not null && altImages is not null)
        {
            foreach (var img in altImages)
            {
                // checkValidList stays index-aligned with altImages, so index i in the loop below
                // refers to the same alt image in both lists.
                checkValidList.Add(img.Split('/').LastOrDefault().RemoveDashesInItemCode());
            }

            validImages.AddRange(mediaImages);
            validImages.AddRange(altImages);

            foreach (var mediaImage in mediaImages)
            {
                var lastWord = mediaImage.Split('/').LastOrDefault().RemoveDashesInItemCode();
                for (int i = altImages.Count - 1; i >= 0; i--)
                {
                    if (lastWord.Equals(checkValidList.ElementAtOrDefault(i)))
                    {
                        validImages.Remove(altImages.ElementAtOrDefault(i));
                    }
                }
            }
        }

        return validImages.Select(x => _akamaiImageryHelper.ConvertImageUrlToAkamai(x)).ToList();
    }

    /// <summary>
    /// A clearance item gets a single sale cell. Otherwise it makes one product cell per set item
    /// with a non-blank number (unless in style-with mode) or a single product cell, and always
    /// appends a style-with cell last. The list is written to the backing field and returned;
    /// LoadProductData assigns it through ProductData to notify.
    /// </summary>
    private List<ProductCellObject> CreateCellObjects()
    {
        productData = new List<ProductCellObject>();
        if (ClearanceItemInfoItem != null)
        {
            productData.Add(new ProductCellObject() {Type = ProductCellType.SaleClearanceProduct});
        }
        else
        {
            if (SetItems?.Any() == true && !IsStyleWith)
            {
                // OrderBy is stable, so the set item equal to LeadProduct moves to the front and
                // the rest keep their original order.
                var addedSetItems = SetItems?.Where(x => !string.IsNullOrWhiteSpace(x.ItemNumber)).OrderBy(x => x.ItemNumber == LeadProduct ? 0 : 1);
                if (addedSetItems != null)
                {
                    foreach (var set in addedSetItems)
                    {
                        var imageUrl = GetStyleWithImageUrl(set.ItemNumber).FirstOrDefault();
                        // Each set cell carries the page's ItemNumber with dashes added and its
                        // own item number as SearchTarget, with the first image from
                        // GetStyleWithImageUrl.
                        productData.Add(new ProductCellObject() {Type = ProductCellType.Product, ItemNumber = ItemNumber.AddDashesInItemCode(), SearchTarget = set.ItemNumber, ImageUrl = imageUrl});
                    }
                }
            }
            else
            {
                productData.Add(new ProductCellObject() {Type = ProductCellType.Product, ItemNumber = ItemNumber, SearchTarget = SearchTarget});
            }

            productData.Add(new ProductCellObject() {Type = ProductCellType.StyleWith});
        }

        return productData;
    }

    /// <summary>
    /// Clears the fetch record. With no content and no clearance item it fetches content; with
    /// content supplied in advance it only processes it; with a clearance item it does nothing
    /// here.
    /// </summary>
    public override async Task InitAsync()
    {
        updatedItemColourCodes.Clear();

        if (ClearanceItemInfoItem == null && Content == null)
        {
            await GetContentForNonSaleItem();
        }
        else if (ClearanceItemInfoItem == null)
        {
            await ProcessContentAsync();
        }
    }

    /// <summary>
    /// Fetches by item code when PageReference is empty, otherwise by page reference. Only a usable
    /// result is stored and processed; a failure sets NoContentFound and logs the item number.
    /// </summary>
    public async Task GetContentForNonSaleItem()
    {
        var contentTask = string.IsNullOrEmpty(PageReference) ? _catalogueService.GetContentFromItemCodeAsync(ItemNumber) : _catalogueService.GetProductPage(PageReference);
        if (string.IsNullOrEmpty(PageReference))
        {
            // Replacing null with an empty string matters later, because
            // DetermineInitialLeadProduct calls PageReference.Contains without a null check.
            PageReference = string.Empty;
            updatedItemColourCodes.Add(ItemNumber);
        }

        await TaskRunner.RunSafe(contentTask);
        if (contentTask.IsCompleted && !contentTask.IsFaulted && !contentTask.IsCanceled && contentTask.Result != null && !contentTask.Result.RequestFailed)
        {
            var c = contentTask?.Result;
            var sc = c?.Departments?.FirstOrDefault()?.Collections?.FirstOrDefault()?.Stories?.FirstOrDefault()?.Spreads?.FirstOrDefault()?.Shots?.FirstOrDefault();
            if (_featureService.IsFeatureActive("Personalisation"))
            {
                if (sc?.Styles != null)
                {
                    // With the feature active this becomes "Y" when any style is flagged for
                    // personalisation and null otherwise; without the feature it is left
                    // unchanged.
                    IsCustomisedItem = sc.Styles.FirstOrDefault(s => s.Personalisation == "Y")?.Personalisation;
                }
            }

            // Content must be set before ProcessContentAsync, which reads styles through
            // DefaultShot and therefore through Content.
            Content = contentTask?.Result;
            await ProcessContentAsync();
        }
        else if (contentTask.IsFaulted || contentTask.IsCanceled || contentTask.Result?.RequestFailed != false)
        {
            NoContentFound = true;
            _loggingProvider.TrackEvent("Product Page", ItemNumber, null, "Content Issue", "", "");
        }
    }

    /// <summary>
    /// The item number gets dashes added, and any earlier call is cancelled first. The decision and
    /// countdown requests are not passed the token, so both run to completion and the cancellation
    /// check afterwards decides whether their results are applied. The countdown request uses the
    /// active colour or lead item number, not the itemNumber argument.
    /// </summary>
    public async Task LoadMonetateContentAsync(string itemNumber, MonetatePageType monetatePageType)
    {        
        itemNumber = _itemCodeFormatProvider.AddDashesInItemCode(itemNumber);

        _monetateContentCts?.Cancel();
        var cts = new CancellationTokenSource();
        var token = cts.Token;
        _monetateContentCts = cts;

        var response = await _monetateService.GetDecisionResponse(monetatePageType, itemNumber);
        var countdown = await _monetateService.GetCountDownTimerDataAsync(_activeColour?.ItemNumber ?? LeadProductWithDash);

        if (token.IsCancellationRequested)
        {
            return;
        }

        var pageContent = _monetateService.FilterPageContent(response);
        if (pageContent?.RecommendationLists is not null)
        {
            // Style-with is hidden when the recommendations already include an "apps_style_with"
            // list or the app value provider disables it.
            if (pageContent.RecommendationLists.Any(x => x.Title?.component?.Equals("apps_style_with") is true)
                || !_valueProvider.DisplayPdpStyleWith)
            {
                ShowStyleWith = false;
            }

            // When a "legacy_recs" list is present, the title of the first list (whichever list
            // that is) is replaced by the configured header, unless that header is empty.
            if (pageContent.RecommendationLists.Any(x => x.Title?.component?.Equals("legacy_recs") is true) &&
                pageContent.RecommendationLists.Count > 0)
            {
                pageContent.RecommendationLists.First().Title.text = !string.IsNullOrEmpty(_stringProvider.IntelRecsHeaderTextForPdp)
                ? _stringProvider.IntelRecsHeaderTextForPdp
                : pageContent.RecommendationLists.First().Title.text;
            }

            IntelRecsItems = pageContent.RecommendationLists;
        }

        // Sent even when pageContent is null; in that case both analytics strings report "Empty".
        SendRecommendationsAnalyticsEvents(pageContent);

        if (pageContent?.BannerContent is not null)
        {
            // Only a banner with a non-empty image URL is shown. The image service comes from the
            // service locator and calls MonetateBannerLoadComplete with the loaded ratio.
            if (!string.IsNullOrEmpty(pageContent?.BannerContent?.ImageURL))
            {
                BannerContent = pageContent.BannerContent;
                var imageService = Ioc.Default.GetService<IImageService>();
                imageService?.ExecutePreloadImageWithDataSuccess(bannerContent?.ImageURL, 24, bannerContent, MonetateBannerLoadComplete);
            }
        }

        // ShowBanner is compared with the exact string "True", so any other casing or value leaves
        // the countdown unset and no message is published.
        if (countdown?.ShowBanner == "True")
        {
            CountdownEndTime = countdown.EndInUtc;
            MessageHub.Current.Publish(new CountdownTimerEndTimeMessage
            {
                CountdownEndTime = countdown.EndInUtc
            });
        }
    }

    /// <summary>
    /// Sends two pipe-delimited summary strings, one for recommendation lists and one for
    /// style-withs, then one view_item_list event plus a Branch tag per list. For example lists
    /// titled "A" and "B" for item "AB123" give "Loaded | productDetailsPage | A, B | None |
    /// ab123". Style-withs count as loaded only outside clearance, while ShowStyleWith is true and
    /// at least one style besides the lead exists.
    /// </summary>
    private void SendRecommendationsAnalyticsEvents(MonetatePageContent monetatePageContent)
    {
        var anyRecommendations = monetatePageContent?.RecommendationLists?.Any() == true;
        var anyStyleWiths = ClearanceItemInfoItem == null && ShowStyleWith && DefaultStylesWithoutLead.Any();
        var styleWithSuffix = _translationProvider.Translate("Style With");
        var itemNumber = ItemNumber?.RemoveDashesInItemCode().ToLower() ?? string.Empty;

        string event1;
        if (anyRecommendations)
        {
            string titles = string.Join(", ", monetatePageContent.RecommendationLists.Select(m => m.Title.text));
            event1 = $"Loaded | productDetailsPage | {titles} | None | {itemNumber}";
        }
        else
        {
            event1 = $"Empty | productDetailsPage | None | None | {itemNumber}";
        }

        string event2 = anyStyleWiths
            ? $"Loaded | productDetailsPage | {styleWithSuffix} | None | {itemNumber}"
            : $"Empty | productDetailsPage | {styleWithSuffix} | None | {itemNumber}";

        // Failures while sending are logged rather than thrown, so a bad list does not stop the
        // load that called this.
        try
        {
            _analytics.SendEventToFirebase("product_recommendation", "product_recommendation", event1);
            _analytics.SendEventToFirebase("product_recommendation", "product_recommendation", event2);

            if (anyRecommendations)
            {
                foreach (var list in monetatePageContent.RecommendationLists)
                {
                    var value = new Dictionary<object, object>();
                    value.Add(_firebaseStrings.ListName, list.Title?.text ?? string.Empty);
                    _analytics.SendEventToFirebase(_firebaseStrings.ViewItemList, list.Items.ToList<IRecommendedItem>(), value);
                    _analytics.TagEvent(BranchEventType.VIEW_ITEMS);
                }
            }
        }
        catch (Exception err)
        {
            _loggingProvider.TrackError(err);
        }
    }

    /// <summary>
    /// The item code is lower-cased with dashes removed, so "AB-123" at position 2 gives "Clicked |
    /// productDetailsPage | &lt;translated Style With&gt; | None | ab123 | 2"; a null item code
    /// prints as empty.
    /// </summary>
    public void SendStyleWithClickedEvent(string itemNumber, int itemPosition)
    {
        var title = _translationProvider.Translate("Style With");
        itemNumber = itemNumber?.ToLower().RemoveDashesInItemCode();
        var eventString = $"Clicked | {"productDetailsPage"} | {title} | None | {itemNumber} | {itemPosition}";
        _analytics.SendEventToFirebase("product_recommendation", "product_recommendation", eventString);
    }
    
    /// <summary>
    /// A range keeps its lower bound, so "10.50-20.00" gives 10.5. Null, or text that fails to
    /// parse in the current culture (for example with a currency symbol), gives 0.
    /// </summary>
    private double ExtractPriceIfRange(string price)
    {
        double priceValue = 0;
        if (price?.Contains("-") == true)
        {
            Double.TryParse(price.Split('-')[0], out priceValue);
            return priceValue;
        }

        Double.TryParse(price, out priceValue);
        return priceValue;
    }
    
    /// <summary>
    /// Sends every style, including the lead, as one "styled_with" list with positions counted from
    /// 0 and prices taken as range lower bounds; nothing is sent when there are no styles.
    /// </summary>
    private void SendUpdatedStyleWithList()
    {
        if (styles?.Count > 0)
        {
            var itemsToSend = new List<RecommendedItem>();
            var i = 0;
            foreach (var style in styles)
            {
                itemsToSend.Add(new RecommendedItem(style.Name, style.ImageUrl, style.FulfilmentType, ExtractPriceIfRange(style.Price), style.Target,
                    style.ImageUrl, i, ExtractPriceIfRange(style.OriginalPrice)));
                i += 1;
            }

            var value = new Dictionary<object, object>();
            value.Add("list_name", "styled_with");
            
            _analytics.SendEventToFirebase(_firebaseStrings.ViewItemList, itemsToSend, value);
            _analytics.TagEvent(BranchEventType.VIEW_ITEMS);
        }
    }
    
    /// <summary>
    /// Rebuilds Styles from the default shot. With more than one style, style-with stays visible
    /// unless earlier recommendations already hold an "apps_style_with" list; the first two style
    /// names then decide suit handling. With one style or none, set items and style-with are
    /// cleared.
    /// </summary>
    private async Task ProcessContentAsync()
    {
        Styles = DefaultShot?.Styles?.ToList() ?? new List<ProductStyle>();
        if (Styles.Count > 1)
        {
            ShowStyleWith = !(intelRecsItems != null && intelRecsItems.Any(x =>
                x.Title.component.Equals("apps_style_with")));
            
            SendUpdatedStyleWithList();

            var firstStyle = Styles.FirstOrDefault();
            var secondStyle = Styles.ElementAtOrDefault(1);
            var suitRegexString = "suit: (jacket|trousers)";
            
            // Both names must match case-insensitively, e.g. "Navy Suit: Jacket" and "Navy Suit:
            // Trousers"; two set items are then built from these styles, but only if SetItems is
            // empty, so set items supplied earlier are kept.
            var firstStyleSuitMatch = Regex.IsMatch(firstStyle.Name.ToLower(), suitRegexString);
            var secondStyleSuitMatch = Regex.IsMatch(secondStyle.Name.ToLower(), suitRegexString);
            if (firstStyleSuitMatch && secondStyleSuitMatch)
            {
                IsSuitsItem = true;
                SetItems ??= new List<SetItem>();
                if (SetItems.Count == 0)
                {
                    SetItems.Add(new SetItem { ItemNumber = firstStyle.Target, Name = firstStyle.Name, Brand = firstStyle.Brand, Price = firstStyle.Price });
                    SetItems.Add(new SetItem { ItemNumber = secondStyle.Target, Name = secondStyle.Name, Brand = secondStyle.Brand, Price = secondStyle.Price });
                }
            }
            else
            {
                IsSuitsItem = false;
                SetItems = null;
            }
        }
        else
        {
            IsSuitsItem = false;
            SetItems = null;
            ShowStyleWith = false;
        }

        LoadProductData();
        // The active colour is reset and searched for again among the first style's sub-styles.
        // The break ends only the colour loop, but the null check makes later sub-styles skip, so
        // the first match wins. With no match the colour stays null and _activeSubStyle keeps its
        // earlier value.
        _activeColour = null;
        activeStyle = Styles.FirstOrDefault();
        
        if (Styles.Count > 0)
        {
            foreach (var ss in Styles[0].SubStyle)
            {
                if (_activeColour == null)
                {
                    if (ss.Colours?.Any() == true)
                    {
                        foreach (var c in ss.Colours)
                        {
                            if (c.ItemNumber?.RemoveDashesInItemCode()?.Equals(ItemNumber?.RemoveDashesInItemCode(), StringComparison.OrdinalIgnoreCase) == true)
                            {
                                _activeSubStyle = ss;
                                _activeColour = c;
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Set before the recommendation request so the view can render product content without
        // waiting for it.
        ContentProcessed = true;
        await LoadMonetateContentAsync(_activeColour?.ItemNumber ?? LeadProductWithDash, MonetatePageType.product);
    }

    /// <summary>
    /// When content exists and the shot has more than one media item, one URL per media item is
    /// built for the requested type. This path also applies when ItemNumber is null, since the
    /// comparison then yields null, which passes the != false test. Otherwise alt media filtered by
    /// item code is used when it has more than one item, and failing that a single fallback image.
    /// A clearance item uses its own base URL, and anything else returns null.
    /// </summary>
    public List<string> CreateImageURL(ValidImageType imageType, string defaultColourImageUrl = null)
    {
        if (Content != null)
        {
            var defaultShot = DefaultShot;
            var leadProductStyle = LeadProductStyle;
            var media = defaultShot?.Media;
            var altMedia = defaultShot?.AltMedia;

            if (media?.MediaItems?.Count() > 1 && ItemNumber?.RemoveDashesInItemCode()?.Equals(LeadProduct?.RemoveDashesInItemCode()) != false)
            {
                return media.MediaItems.Select(mi =>
                {
                    switch (imageType)
                    {
                        case ValidImageType.ThumbnailView:
                            return mi.GetImageUrlOfType(imageType, Content?.Media?.ImageBaseUrl, PageNumber);
                        case ValidImageType.ShotView:
                            // Sized 560 URLs are used only when the spread has a page; otherwise
                            // the URL is built straight from the media base.
                            return Spread?.Page == null ? mi.GetImageUrlFromBase(media?.ImageBaseUrl) : mi.GetImageUrlOfSize(560, media?.ImageBaseUrl, PageNumber);
                        default:
                            return mi.GetThumbNailImage(PageNumber, Content.Media.ImageBaseUrl);
                    }
                }).ToList();
            }
            else
            {
                if (altMedia?.MediaItems.Count > 1)
                {
                    // Alt items are kept when their dashless name contains the page's dashless
                    // item number, or the lead product's when ItemNumber is null. Types other than
                    // thumbnail and shot view give null entries.
                    return altMedia?.MediaItems?.Where(m => m.Name.RemoveDashesInItemCode().Contains(ItemNumber?.RemoveDashesInItemCode() ?? LeadProduct?.RemoveDashesInItemCode()))
                        .ToList().Select(mi =>
                        {
                            return imageType switch
                            {
                                ValidImageType.ThumbnailView => mi.GetImageUrlOfType(ValidImageType.ThumbColorBg, media?.ImageBaseUrl),
                                ValidImageType.ShotView => mi.GetImageUrlOfType(ValidImageType.AltItemShot, media?.ImageBaseUrl),
                                _ => null,
                            };
                        }).ToList();
                }

                return new List<string> { defaultColourImageUrl ?? leadProductStyle.ImageUrl };
            }
        }
        else if (ClearanceItemInfoItem != null)
        {
            var imageBaseURL = ClearanceItemInfoItem?.Media?.ImageBaseUrl;
            if (imageBaseURL != null)
            {
                return ClearanceItemInfoItem?.Media?.MediaItems?.Select(mi => mi.GetImageUrlFromBase(imageBaseURL)).ToList();
            }
        }

        return null;
    }

    /// <summary>
    /// With content it returns the default shot's image for the position, or an empty string when
    /// none exists; with only a clearance item it uses its clearance URL; with neither it returns
    /// null.
    /// </summary>
    public string CreateImageURL(ValidImageType imageType, int imagePosition)
    {
        if (Content != null)
        {
            var url = Spread?.Shots?.FirstOrDefault()?.Media?.GetImageUrlOfType(imageType, imagePosition);
            return url ?? string.Empty;
        }

        return ClearanceItemInfoItem != null ? ClearanceItemInfoItem.Media.GetClearanceImageUrl(imagePosition) : null;
    }

    /// <summary>
    /// Finds the style by exact target, then by target with dashes added. An unknown style gives an
    /// empty list. A style without media gives a single lead image URL built from the dashless
    /// code. All media URLs use the ImageBaseURL property, which must be set beforehand.
    /// </summary>
    public List<string> GetStyleWithImageUrl(string itemCode, ValidImageType imageType = ValidImageType.ThumbnailView)
    {
        var styleItem = Styles?.FirstOrDefault(s => s.Target == itemCode) ?? Styles?.FirstOrDefault(s => s.Target == itemCode.AddDashesInItemCode());

        if (styleItem == null)
        {
            return new List<string>();
        }

        var media = styleItem.Media;

        if (media != null)
        {
            return media.MediaItems.Select(mi =>
            {
                switch (imageType)
                {
                    case ValidImageType.ShotView:
                        return mi.GetImageUrlOfTypewithPageRef(imageType, styleItem.PageReference, ImageBaseURL); // this is the same technique as CreateImageUrl, but sets pageref the getimageurloftype method
                    default:
                        return mi.GetImageUrlOfSize(560, ImageBaseURL, styleItem.PageReference); // this is the same technique as GetImageURLofTypewithPageRef but setting image size to 560, as it's for the grid shown in style withs
                }
            }).ToList();
        }
        else
        {
            itemCode = itemCode.Replace("-", "");
            return new List<string>() { UrlHelper.GetLeadImageUrl(_valueProvider, itemCode) };
        }
    }

    /// <summary>
    /// Precedence is the clearance name, then the selected style, then the default shot's first
    /// style, then an empty string.
    /// </summary>
    public string GetCurrentItemTitle()
    {
        return ClearanceItemInfoItem != null ? ClearanceItemInfoItem.Name : CurrentSelectedStyle?.Name ?? DefaultShot?.Styles?.FirstOrDefault()?.Name ?? string.Empty;
    }

    /// <summary>
    /// Without a shot sequence it returns the part of SpreadUrl before '#', or an empty string.
    /// With one, it joins book, page, "s" and sequence; book "B1", page "12" and sequence "3" give
    /// "B112s3". Concat treats null parts as empty.
    /// </summary>
    public string GetPageReference()
    {
        var pageReference = string.Empty;
        var shot = Spread?.Shots?.FirstOrDefault();

        if (string.IsNullOrEmpty(shot?.Sequence))
        {
            pageReference = !string.IsNullOrEmpty(SpreadUrl) ? SpreadUrl.Split('#').FirstOrDefault() : pageReference;
        }
        else
        {
            pageReference = string.Concat(Spread?.Book, Spread?.Page, "s", shot?.Sequence);
        }

        return pageReference;
    }

    public List<Logo> GetLogos()
    {
        return LeadProductStyle?.Logos ?? new List<Logo>();
    }

    /// <summary>
    /// A style makes its target the lead, in dashless and dashed forms, and sets style-with mode
    /// when that differs from the original lead as exact strings. Null restores the original lead
    /// and clears style-with mode and the selected style.
    /// </summary>
    public void SetLeadProduct(ProductStyle selectedStyle)
    {
        if (selectedStyle != null)
        {
            LeadProduct = selectedStyle.Target.RemoveDashesInItemCode();
            LeadProductWithDash = selectedStyle.Target;
            IsStyleWith = LeadProduct != OriginalLeadProduct;
            CurrentSelectedStyle = selectedStyle;
        }
        else
        {
            LeadProduct = OriginalLeadProduct?.RemoveDashesInItemCode();
            LeadProductWithDash = LeadProduct?.AddDashesInItemCode();
            IsStyleWith = false;
            CurrentSelectedStyle = selectedStyle;
        }
    }

    /// <summary>
    /// The lead product comes from favourite details first, then from the text after the first '#'
    /// in PageReference, then from the default shot's first style. For example "abc#12345" gives
    /// "12345". ProductId falls back to the lead, and PageNumber comes from the spread page or 0
    /// when it is not an integer. PageReference must be non-null when there are no favourite
    /// details.
    /// </summary>
    public void DetermineInitialLeadProduct()
    {
        var search = false;
        SearchTarget = ItemNumber;
        InitialLeadSet = true;

        if (FavouriteDetails != null)
        {
            LeadProduct = FavouriteDetails.LeadItemCode.RemoveDashesInItemCode();
            LeadProductWithDash = FavouriteDetails.LeadItemCode;
            IsStyleWith = FavouriteDetails.IsStyleWith;
            ProductId = FavouriteDetails.ItemCode.RemoveDashesInItemCode();
        }
        else if (PageReference.Contains('#'))
        {
            LeadProduct = PageReference.Substring(PageReference.IndexOf('#') + 1).Trim();
            LeadProductWithDash = LeadProduct.AddDashesInItemCode();
            IsStyleWith = false;
        }
        else
        {
            LeadProductWithDash = DefaultShot?.Styles?.FirstOrDefault()?.Target;

            if (!string.IsNullOrEmpty(LeadProductWithDash))
            {  
                LeadProduct = LeadProductWithDash.RemoveDashesInItemCode();
            }
        }

        OriginalLeadProduct = LeadProduct;
        if (string.IsNullOrEmpty(ProductId))
        {
            ProductId = LeadProduct;
        }
        SortBy = "SubmissionTime";
        PageNumber = int.TryParse(Spread?.Page, out int result) ? result : 0;

        // When the requested item differs from the lead, the page enters style-with mode and looks
        // for the style with a colour matching the requested item. The flag stops after the first
        // match, but the loops still run to the end.
        if (SearchTarget != null && LeadProduct.RemoveDashesInItemCode() != SearchTarget.RemoveDashesInItemCode())
        {
            IsStyleWith = true;

            if (DefaultShot?.Styles != null)
            {
                foreach (var style in DefaultShot?.Styles)
                {
                    foreach (var substyle in style?.SubStyle)
                    {
                        foreach (var colour in substyle.Colours)
                        {
                            if (!search)
                            {
                                search = ItemCodeComparer.Default.Equals(colour.RawItemNumber, SearchTarget);
                                if (search)
                                {
                                    // SetLeadProduct recomputes IsStyleWith, so it falls back to
                                    // false if the matched style is the original lead.
                                    SetLeadProduct(style);
                                }
                            }
                        }
                    }
                }
            }

            // With no matching colour the search target is cleared, but IsStyleWith remains true.
            if (!search)
            {
                SearchTarget = string.Empty;
            }
        }
    }

    public void TrackProductViewed()
    {
        if (!string.IsNullOrEmpty(LeadProductWithDash))
        {
            Dictionary<string, string> productViewEventValues = new Dictionary<string, string>();
            productViewEventValues.Add("ProductID", LeadProductWithDash);
            productViewEventValues.Add("Source", Source.ToString());
        }
    }

    /// <summary>
    /// Callback from the banner image preload; reassigning the banner raises nothing when its image
    /// URL is unchanged, because the BannerContent setter compares URLs.
    /// </summary>
    public void MonetateBannerLoadComplete(float ratio, MonetateBannerContentData bannerContentData)
    {
        if (MonetateBannerRatio != ratio)
        {
            MonetateBannerRatio = ratio;
        }

        BannerContent = bannerContentData;
    }

    /// <summary>
    /// Publishes the request through MessageHub; whatever subscribes to RequestCountdownTimer
    /// handles it.
    /// </summary>
    public void RequestCountdownTimer(string productItemNumber)
    {
        MessageHub.Current.Publish(new RequestCountdownTimer(productItemNumber));
    }

    /// <summary>
    /// Returns null when ItemNumber is empty; otherwise a null name or selected colour becomes an
    /// empty string.
    /// </summary>
    public SearchItem GenerateProductItem()
    {
        SearchItem searchItem = null;
        if (!string.IsNullOrEmpty(ItemNumber))
        {
            searchItem = new SearchItem()
            {
                ItemNumber = ItemNumber,
                Name = ProductName ?? string.Empty,
                Colour = SelectedColor ?? string.Empty
            };
        }

        return searchItem;
    }

    /// <summary>
    /// Reports only whether ItemNumber is non-empty.
    /// </summary>
    public bool SendProductViewingToGA()
    {
        if (string.IsNullOrEmpty(ItemNumber)) return false;

        return true;
    }

    /// <summary>
    /// A null style yields empty text fields and zero prices. Price ranges use their lower bound,
    /// the option number is the first sub-style's fit (possibly null) and quantity is always 1.
    /// </summary>
    private BagItem GetBagItemForStyle(ProductStyle item)
    {
        var bagItem = new BagItem
        {
            ItemName = item?.Name ?? "",
            ItemNumber = item?.Target ?? "",
            Brand = item?.Brand ?? "",
            ItemCategory = item?.Category ?? "",
            OptionNumber = item?.SubStyle?.FirstOrDefault()?.Fit,
            Price = Convert.ToDouble(ExtractPriceIfRange(item?.Price ?? "0")),
            OriginalPrice = Convert.ToDouble(ExtractPriceIfRange(item?.OriginalPrice ?? "0")),
            Quantity = 1,
            Chain = item?.Chain ?? string.Empty
        };

        return bagItem;
    }

    /// <summary>
    /// Returns an empty map when the style or its sub-styles are null. Otherwise each value is
    /// keyed by the matching Firebase key string, with lower-bound prices, the first fit as variant
    /// and quantity 1.
    /// </summary>
    private IDictionary<object, object> GetItemDataForFirebase(ProductStyle item)
    {
        if (item == null || item.SubStyle == null) return new Dictionary<object, object>();
        var itemData = new Dictionary<object, object>
        {
            { new string(_firebaseStrings.ItemName), new string(item?.Name ?? "") },
            { new string(_firebaseStrings.ItemId), new string(item?.Target ?? "") },
            { new string(_firebaseStrings.Currency), new string(Models.ClientSession.Current.AppConfig?.CurrencyCode ?? "") },
            { new string(_firebaseStrings.Price), Convert.ToDouble(ExtractPriceIfRange(item?.Price ?? "0")) },
            { new string(_firebaseStrings.OriginalPrice), Convert.ToDouble(ExtractPriceIfRange(item?.OriginalPrice ?? "0")) },
            { new string(_firebaseStrings.ItemBrand), new string(item.Brand ?? "") },
            { new string(_firebaseStrings.ItemCategory), new string(item?.Category ?? "") },
            { new string(_firebaseStrings.ItemVariant), new string(item.SubStyle?.FirstOrDefault()?.Fit ?? "") },
            { new string(_firebaseStrings.Quantity), Convert.ToDouble(1) }
        };

        return itemData;
    }
}
