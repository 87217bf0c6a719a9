/*
 * Builds a CMS banner accordion for the storefront from header, open-header and body module
 * groups. The constructor stores the price and services, then starts ProcessModulesAsync without
 * awaiting it. That method fills price placeholders in each group's item texts, then turns the
 * group's modules into child view models through the factory. Placeholder values come from a
 * single banner calculation request to the order service, which is cached in _calculationResponse
 * and reused for every later placeholder. IsExpanded drives ShouldShowOpenHeader, which turns on
 * only when open-header modules exist and body modules have set ShouldShowArrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.CmsContent.Models;

namespace AlmeTix.Shared.CmsStorefront.BannerAccordion;

public class BannerAccordionViewModel : ObservableObject, ICmsStorefrontViewModel
{
    private bool _isExpanded;
    private bool _shouldShowArrow;
    private bool _shouldShowOpenHeader;
    private readonly ICmsStorefrontViewModelFactory _storefrontViewModelFactory;
    private readonly IAnalyticsService _analyticsService;
    private readonly IPriceFormatter _priceFormatter;
    private readonly IOrderService _orderService;
    /// <summary>
    /// Set by the first placeholder lookup and never reset, so every placeholder in this instance
    /// reads the same result, even one that names a different banner type.
    /// </summary>
    private BannerCalculationResponse? _calculationResponse;
    private string? _price;
    /// <summary>
    /// Banner types sent in the calculation request; both BrariTra placeholders map to the same
    /// type.
    /// </summary>
    private const string BrariTraBannerId = "banner_braritra";
    private const string Next3StepBannerId = "banner_next3step";
    private const string TamaraBannerId = "banner_tamara";


    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            // Runs only on a real change. Expanding shows the open header and logs the Firebase
            // event only when open-header modules exist and the arrow is visible. Collapsing
            // always hides the open header.
            if (SetProperty(ref _isExpanded, value))
            {
                if (_isExpanded)
                {
                    if (AccordionOpenHeaderModules.Any() && ShouldShowArrow)
                    {
                        ShouldShowOpenHeader = true;
                        _analyticsService.SendEventToFirebase(
                            "PDP",
                            "banner_action",
                            "open"
                        );
                    }
                }
                else
                {
                    ShouldShowOpenHeader = false;
                }
            }
        }
    }

    public bool ShouldShowArrow
    {
        get => _shouldShowArrow;
        set => SetProperty(ref _shouldShowArrow, value);
    }

    public bool ShouldShowOpenHeader
    {
        get => _shouldShowOpenHeader;
        set => SetProperty(ref _shouldShowOpenHeader, value);
    }

    /// <summary>
    /// Stays empty until the asynchronous fill finishes; the setter raises change notifications so
    /// bound views update when it does.
    /// </summary>
    private IReadOnlyList<ICmsStorefrontViewModel> _accordionClosedHeaderModules = Array.Empty<ICmsStorefrontViewModel>();
    public IReadOnlyList<ICmsStorefrontViewModel> AccordionClosedHeaderModules
    {
        get => _accordionClosedHeaderModules;
        private set => SetProperty(ref _accordionClosedHeaderModules, value);
    }

    private IReadOnlyList<ICmsStorefrontViewModel> _accordionOpenHeaderModules = Array.Empty<ICmsStorefrontViewModel>();
    public IReadOnlyList<ICmsStorefrontViewModel> AccordionOpenHeaderModules
    {
        get => _accordionOpenHeaderModules;
        private set => SetProperty(ref _accordionOpenHeaderModules, value);
    }

    private IReadOnlyList<ICmsStorefrontViewModel> _accordionOpenBodyModules = Array.Empty<ICmsStorefrontViewModel>();
    public IReadOnlyList<ICmsStorefrontViewModel> AccordionOpenBodyModules
    {
        get => _accordionOpenBodyModules;
        private set => SetProperty(ref _accordionOpenBodyModules, value);
    }

    /// <summary>
    /// Remains null when the module is not a CmsBannerAccordion.
    /// </summary>
    public string ModuleBgColor { get; set; }

    /// <summary>
    /// Tokens searched for in kicker and teaser text; GetReplacementPriceAsync maps each one to a
    /// field of the calculation response.
    /// </summary>
    private readonly List<string> _bannerReplacements = new()
    {
        "{Next3Step-Header}",
        "{BrariTra-Monthly}",
        "{BrariTra-Total}",
        "{tamara-payment}"
    };

    public BannerAccordionViewModel(
        ICmsModule cmsModule,
        string? price,
        ICmsStorefrontViewModelFactory storefrontViewModelFactory,
        IPriceFormatter priceFormatter,
        IAnalyticsService analyticsService,
        IOrderService orderService)
    {
        _storefrontViewModelFactory = storefrontViewModelFactory;
        _priceFormatter = priceFormatter;
        _analyticsService = analyticsService;
        _orderService = orderService;
        _price = price;

        // Any other module type leaves all three lists empty and the arrow hidden.
        if (cmsModule is not CmsBannerAccordion bannerAccordion) return;

        ModuleBgColor = bannerAccordion.ModuleBgColor;

        // Not awaited, so the constructor returns before the texts are replaced and the lists are
        // set.
        ProcessModulesAsync(bannerAccordion).FireAndForget();
    }

    private async Task ProcessModulesAsync(CmsBannerAccordion bannerAccordion)
    {
        // Groups run in order: header, then open header, then body. Because the response is
        // cached, the first placeholder found fixes the banner type and page ID for all groups.
        if (bannerAccordion.HeaderModules.Count > 0)
        {
            await UpdateModuleTextAsync(bannerAccordion.HeaderModules);
            // The factory can return null for a module; WhereNotNull drops those, so the list can
            // be shorter than the module count.
            AccordionClosedHeaderModules = bannerAccordion.HeaderModules
                .Select<ICmsModule, ICmsStorefrontViewModel?>(module =>
                    _storefrontViewModelFactory.CreateViewModel(module, _price))
                .WhereNotNull()
                .ToList();
        }

        if (bannerAccordion.OpenHeaderModules.Count > 0)
        {
            await UpdateModuleTextAsync(bannerAccordion.OpenHeaderModules);
            AccordionOpenHeaderModules = bannerAccordion.OpenHeaderModules
                .Select<ICmsModule, ICmsStorefrontViewModel?>(module =>
                    _storefrontViewModelFactory.CreateViewModel(module, _price))
                .WhereNotNull()
                .ToList();
        }

        if (bannerAccordion.BodyModules.Count > 0)
        {
            await UpdateModuleTextAsync(bannerAccordion.BodyModules);
            AccordionOpenBodyModules = bannerAccordion.BodyModules
                .Select<ICmsModule, ICmsStorefrontViewModel?>(module =>
                    _storefrontViewModelFactory.CreateViewModel(module, _price))
                .WhereNotNull()
                .ToList();

            // Set whenever body modules exist, even if the factory mapped none of them. This value
            // gates ShouldShowOpenHeader in IsExpanded.
            ShouldShowArrow = true;
        }
    }

    /// <summary>
    /// Rewrites tokens in place on the CMS items, so the source modules are changed before view
    /// models are built from them.
    /// </summary>
    private async Task UpdateModuleTextAsync(IReadOnlyList<ICmsModule> modules)
    {
        // The page ID is taken from the first module and used for the whole group.
        var pageId = modules[0]?.Context?.Source.PageId;
        
        // A cheap pre-filter that scans only items whose kicker or teaser contains a '{'.
        foreach (var item in modules.SelectMany(x => x.Items)
                     .Where(x => x.KickerText?.Contains('{') == true || x.TeaserTitle?.Contains('{') == true))
        {
            foreach (var replacement in _bannerReplacements)
            {
                if (item.KickerText?.Contains(replacement) == true)
                {
                    // Replaces every occurrence of the token; for example, 'From
                    // {BrariTra-Monthly}' becomes 'From ' followed by the formatted
                    // MonthlyInstalment.
                    item.KickerText = item.KickerText.Replace(replacement, await GetReplacementPriceAsync(pageId, replacement, _price));
                }
                if (item.TeaserTitle?.Contains(replacement) == true)
                {
                    item.TeaserTitle = item.TeaserTitle.Replace(replacement, await GetReplacementPriceAsync(pageId, replacement, _price));
                }
            }
        }
    }

    private async Task<string> GetReplacementPriceAsync(string? pageId, string replacement, string? price)
    {
        // Only the first call sends a request; later calls reuse the stored response regardless of
        // the token or page ID.
        if (_calculationResponse == null)
        {
            var bannerType = replacement switch
            {
                "{Next3Step-Header}" => Next3StepBannerId,
                "{BrariTra-Monthly}" => BrariTraBannerId,
                "{BrariTra-Total}" => BrariTraBannerId,
                "{tamara-payment}" => TamaraBannerId,
                _ => string.Empty
            };

            // A missing page ID falls back to a fixed banner ID, and a missing price is sent as
            // "0".
            var request = new CreditBannerCalculatorDataModel
            {
                BannerId = pageId ?? "calculation-service-banner",
                Price = price ?? "0",
                BannerType = bannerType
            };

            _calculationResponse = await _orderService.GetBannerCalculationAsync(request);
        }

        // When the response or the needed field is null, the token itself is passed to FormatPrice
        // in place of a number.
        return replacement switch
        {
            "{Next3Step-Header}" => _priceFormatter.FormatPrice((_calculationResponse?.Month1?.ToString()) ?? replacement),
            "{BrariTra-Monthly}" => _priceFormatter.FormatPrice((_calculationResponse?.MonthlyInstalment?.ToString()) ?? replacement),
            "{BrariTra-Total}" => _priceFormatter.FormatPrice((_calculationResponse?.Total?.ToString()) ?? replacement),
            "{tamara-payment}" => _priceFormatter.FormatPrice(_calculationResponse?.TamaraMonthly ?? replacement),
            _ => replacement
        };
    }
}
