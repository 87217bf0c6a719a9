/*
 * Drives the category list for one selected department in the new menu layout. It offers indexed
 * lookups over the department's categories and inserts marker rows for personalised links and a
 * sale event banner. It also turns a tapped category's URL into a navigation message on the
 * messenger hub. PopulateProperties has to be called before Init, because Init reads Department
 * and passes DepartmentUrl to the landing page request. Init then fills PersonalisedCategories
 * before the marker rows and the header analytics event read it. It also fetches the landing page
 * in the background so that storefront taps can use its first storefront content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using TelmeZo.Services.Storefront;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.Banners;
using IBannerService = AlmeTix.Shared.SaleEvent.Banners.IBannerService;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;

namespace TelmeZo.ViewModels.NewMenuLayout;

public class CategoriesViewModel : BaseViewModel
{
    #region Services
    private readonly ITinyMessengerHub _messengerHub;
    private readonly INavigationUrlParserService _navigationUrlParserService;
    private readonly ICmsUrlProvider _cmsUrlProvider;
    private readonly IAnalyticsService _analyticsService;
    private readonly IExponeaTrackingService _exponeaTrackingService;
    private readonly IFeatureService _featureService;
    private readonly IStorefrontService _storefrontService;
    private readonly IClientSession _clientSession;
    private readonly IBannerService _bannerService;
    /// <summary>
    /// Set only by the background landing page request in Init; until that completes,
    /// StoreFrontContent is null.
    /// </summary>
    private Homepage? _homePageContent;
    #endregion
    #region Properties
    public string SaleEventBannerImageName => "MenuPromotionalImagePath";
    public string? DepartmentUrl { get; private set; }
    public Department? Department { get; private set; }
    /// <summary>
    /// Counts the department's list after Init has inserted any marker rows, so a department with 5
    /// categories plus both marker rows reports 7.
    /// </summary>
    public int CategoryCount => Department?.Categories?.Count ?? 0;
    
    //getters
    public IReadOnlyList<Category>? Categories => _categories;
    public bool HasPersonalisedCategories =>
        _featureService.IsFeatureActive("SecondaryPersonalisedNavigation")
        && PersonalisedCategories.Any();
    
    public StorefrontContent? StoreFrontContent => _homePageContent?.Content?.Storefront?.StorefrontContent?.ElementAtOrDefault(0); 
    
    public string DepartmentNewInLink => Department?.NavHeaderInfo?.NewInLink ?? string.Empty;

    public string DepartmentNewInText => Department?.NavHeaderInfo?.NewInTitle ?? string.Empty;
    
    public bool IsSeasonsDepartment => CheckIfSeasonsDepartment();
    #endregion
    #region Fields
    /// <summary>
    /// Returns the department's own list when it has one, so the Insert and RemoveAll calls below
    /// change Department.Categories itself; when Department or its Categories is null, each read
    /// yields a fresh empty list and changes to it are not kept.
    /// </summary>
    private List<Category> _categories => Department?.Categories ?? new List<Category>();
    public IReadOnlyList<PersonalisedContentLink> PersonalisedCategories { get; private set; } = Array.Empty<PersonalisedContentLink>();
    #endregion
    #region Lifecycle
    public CategoriesViewModel(ITinyMessengerHub messengerHub,
                               INavigationUrlParserService navigationUrlParserService,
                               ICmsUrlProvider cmsUrlProvider,
                               IAnalyticsService analyticsService,
                               IExponeaTrackingService exponeaTrackingService,
                               IFeatureService featureService,
                               IStorefrontService storefrontService,
                               IClientSession clientSession,
                               IBannerService bannerService)
    {
        _messengerHub = messengerHub;
        _navigationUrlParserService = navigationUrlParserService;
        _cmsUrlProvider = cmsUrlProvider;
        _analyticsService = analyticsService;
        _exponeaTrackingService = exponeaTrackingService;
        _featureService = featureService;
        _storefrontService = storefrontService;
        _clientSession = clientSession;
        _bannerService = bannerService;
    }

    /// <summary>
    /// Sets the department without touching the marker rows; Init adds or removes them afterwards.
    /// </summary>
    public void PopulateProperties(Department? department)
    {
        DepartmentUrl = department?.Url;
        Department = department;
        Raise(nameof(Department));
    }

    public async Task Init()
    {
        // Must run first, because HasPersonalisedCategories and SendHeaderAnalyticEvent both read
        // PersonalisedCategories.
        LoadPersonalisedNavigation();
        SetupPersonalisedCategories();
        // Runs after the personalised row is inserted, so when both apply the banner row ends at
        // index 0 and the personalised row at index 1, shifting every real category down by two.
        SetupSaleEventBanner();
        SendHeaderAnalyticEvent();
        // Not awaited, so the categories show without waiting for the landing page that a
        // storefront tap reads.
        _clientSession.DepartmentDataProvider.GetDepartmentLandingPageAsync(DepartmentUrl!)
            .ContinueWith(page => _homePageContent = page.Result, TaskContinuationOptions.ExecuteSynchronously).FireAndForget();
    }
    #endregion
    #region Methods
    /// <summary>
    /// Out-of-range indexes, storefront categories and blank images all give an empty string rather
    /// than null.
    /// </summary>
    public string GetCategoryImageUrl(int categoryIndex)
    {
        var category = _categories.ElementAtOrDefault(categoryIndex);
        return category is {
            NavType: not "Storefront"
        } && !string.IsNullOrWhiteSpace(category.DepartmentImage) ? category.DepartmentImage : String.Empty;
    }
    
    public string GetCategoryName(int categoryIndex)
    {
        return _categories.ElementAtOrDefault(categoryIndex)?.Name ?? String.Empty;
    }
    
    /// <summary>
    /// Returns the category's own child list when present, otherwise a new empty list;
    /// NavigateToSpecificContent treats an empty result as a category with no collections.
    /// </summary>
    public List<Category> GetCollectionsFromCategory(int index)
    {
        return _categories.ElementAtOrDefault(index)?.Categories ?? new List<Category>();
    }
    
    //Methods
    public bool IsStorefrontLink(int categoryIndex)
    {
        // An out-of-range index gives an empty URL, which is still passed to the parser.
        var url = GetCategoryUrl(categoryIndex);
        var navUrlType = _navigationUrlParserService.GetNavigationUrlType(url);
        
        return navUrlType == NavigationUrlType.CMSStorefront;
    }

    public bool IsSaleEvent()
    {
        return Department?.IsSaleEventDepartment == true;
    }

    public bool ShowSaleEventBanner()
    {
        // The banner shows only when the department is a sale event and the banner service has an
        // image for the menu key.
        return IsSaleEvent() && _bannerService.GetCurrentEventImageUrl(SaleEventBannerImageName) != null;
    }

    /// <summary>
    /// A missing department has no New In header.
    /// </summary>
    public bool IsNewInHeaderActive()
    {
        return Department?.IsNewInEnabled == true && _featureService.IsFeatureActive("NewInHeader");
    }
    
    //void method
    public void NavigateToPersonalisedCategory(int index)
    {
        // An out-of-range index yields null, so analytics records an empty title and a null URL
        // goes to NavigateToSpecificContent.
        var personalisedCategory = PersonalisedCategories.ElementAtOrDefault(index);
        
        var analyticsEventAttributes = new Dictionary<object, object>
        {
            { "nav_cat_open", Department?.Name ?? string.Empty },
            { "nav_sub_cat_open", "Personalised" },
            { "nav_product_link", personalisedCategory?.Title ?? string.Empty }
        };

        _analyticsService.SendEventToFirebase("header", analyticsEventAttributes);
        
        var url = personalisedCategory?.UrlTarget;
        // Called without an index, so the CmsPathOnlyHeroCategory and default cases read the
        // category at index 0.
        NavigateToSpecificContent(url);
    }
    
    public bool ShouldNavigateToSpecificContent(int categoryIndex)
    {
        var url = GetCategoryUrl(categoryIndex);
        // The result is true when a navigation message was published; it is false only in the
        // default case when the category has child collections.
        return NavigateToSpecificContent(url, categoryIndex);
    }

    public void TrackExponeaViewCategoryEvent(string subDivision)
    {
        _exponeaTrackingService.TrackViewCategoryEvent(Department?.Name ?? string.Empty, subDivision);
    }

    public string GetCategoryUrl(int categoryIndex)
    {
        return _categories.ElementAtOrDefault(categoryIndex)?.Url ?? string.Empty;
    }

    public string GetCategoryApiUrl(int categoryIndex)
    {
        return _categories.ElementAtOrDefault(categoryIndex)?.ApiUrl ?? string.Empty;
    }

    public void StorefrontTapped(Point point, Rectangle rect)
    {
        _storefrontService.StorefrontTapped(point, rect, StoreFrontContent);
    }
    
    void LoadPersonalisedNavigation()
    {
        if (!_featureService.IsFeatureActive("SecondaryPersonalisedNavigation"))
        {
            return;
        }
        
        // Links are fetched only when cookie data and a department both exist; otherwise
        // PersonalisedCategories keeps its previous value, which is empty on a fresh instance.
        var masIdElements = _clientSession.AppCookies?.GetAllMasIdElements();
        if (masIdElements != null && Department != null)
        {
            PersonalisedCategories = _clientSession.DepartmentDataProvider.GetPersonalisedCategories(Department, masIdElements);
        }
    }

    void SetupPersonalisedCategories()
    {
        // Adds one placeholder row at the top when links exist and removes every such row when
        // they don't, so calling Init again leaves at most one.
        if (HasPersonalisedCategories)
        {
            // Check if the "personalised_category" type is not already present
            if (_categories?.Any(c => c.NavType == "personalised_category") == false)
            {
                _categories.Insert(0, new Category { NavType = "personalised_category" });
            }
        }
        else
        {
            _categories.RemoveAll(c => c.NavType == "personalised_category");
        }
    }
    
    void SetupSaleEventBanner()
    {
        // Same add-once or remove-all rule as the personalised row, keyed on the sale_event_banner
        // type.
        if (ShowSaleEventBanner())
        {
            if (_categories?.Any(c => c.NavType == "sale_event_banner") == false)
            {
                _categories.Insert(0, new Category { NavType = "sale_event_banner" });
            }
        }
        else
        {
            _categories.RemoveAll(c => c.NavType == "sale_event_banner");
        }
    }

    /// <summary>
    /// Maps the URL's navigation type to one published message. Storefront pages go by page ID, and
    /// keyword listings become a storefront keyword search. CMS category listings resolve a CMS URL
    /// against this department, and hero categories use the category's API URL. Anything else opens
    /// a category only when it has no child collections.
    /// </summary>
    private bool NavigateToSpecificContent(string? url, int categoryIndex = 0)
    {
        var specificContent = false;

        switch (_navigationUrlParserService.GetNavigationUrlType(url))
        {
            case NavigationUrlType.CMSStorefront:
                var contentPageEventData = new CMSStorefrontSelectedMessage
                {
                    PageId = url
                };

                _analyticsService.SendEventToFirebase("menu", "category storefront", url!);
                // PublishAsync is not awaited, so the method returns true before subscribers
                // handle the message.
                _messengerHub.PublishAsync(contentPageEventData);
                specificContent = true;
                break;

            case NavigationUrlType.ProductListPageKeyword:
                var keyword = _navigationUrlParserService.ReturnProductListPageKeyword(url);
                _messengerHub.PublishAsync(new PerformKeywordSearchMessage(keyword, null, SearchType.StoreFront));
                specificContent = true;

                break;
            case NavigationUrlType.ProductListPageCategory:
                var cmsCategoryUrl = _cmsUrlProvider.GetCMSCategoryUrl(url!);
                
                // A null Department is replaced by an empty one, so the message always carries a
                // department.
                _messengerHub.PublishAsync(new CategorySelectedMessage(cmsCategoryUrl, url, Department ?? new Department()));
                specificContent = true;
                
                break;
            case NavigationUrlType.CmsPathOnlyHeroCategory:
                var categoryUrl = GetCategoryApiUrl(categoryIndex);
                _messengerHub.PublishAsync(new CategorySelectedMessage(categoryUrl, url, null, SearchType.Category));
                specificContent = true;
                break;
            default:
                // A category with children falls through with false, so no message is sent for it.
                if (GetCollectionsFromCategory(categoryIndex).Count < 1)
                {
                    _messengerHub.PublishAsync(new CategorySelectedMessage(GetCategoryApiUrl(categoryIndex)));
                    
                    specificContent = true;
                }
                break;
        }

        return specificContent;
    }
    
    void SendHeaderAnalyticEvent()
    {
        var personalisedCategoryList = PersonalisedCategories.Select(pc => pc.Title).ToList();
        // Titles are joined with " | ", so titles A and B become "A | B"; with no links the
        // attribute is an empty string.
        var stringifiedPersonalisedCategoryList = string.Join(" | ", personalisedCategoryList);

        var analyticsEventAttributes = new Dictionary<object, object>
        {
            { "nav_cat_open", Department?.Name?.ToLower() ?? string.Empty },
            { "nav_personalised_options", stringifiedPersonalisedCategoryList }
        };
        
        // The barcode attribute is added only when the scanner feature is on; otherwise the key is
        // absent.
        if (_featureService.IsFeatureActive("BarcodeScanner"))
        {
            analyticsEventAttributes.Add("search_barcode", "Enabled");
        }
        
        _analyticsService.SendEventToFirebase("header", analyticsEventAttributes);
    }
    
    private bool CheckIfSeasonsDepartment()
    {
        // Matches the department code "ss" in any letter case, so "SS" also counts; a null
        // department or code gives false.
        if (Department?.DepartmentCode?.Equals("ss", StringComparison.OrdinalIgnoreCase) == true)
        {
            return true;
        }
        return false;
    }
    #endregion
}
