/*
 * Describes application-wide settings: currency, service endpoints and URLs, CMS paths,
 * search-provider values, cookie names, advert screen identifiers, brands and feature flags. Most
 * properties have setters, so an implementation can be filled in after construction. Currency,
 * CurrencyCode and AdScreenIdentifiers are get-only, so callers cannot assign them through this
 * interface. Two methods answer per-input questions instead of exposing a fixed value.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.OnScreenAdvertising;

namespace AlmeTix.Shared.Configuration
{
    public interface IApplicationConfiguration
    {
        string Currency { get; }
        string CurrencyCode { get; }
        string CdnUrl { get; set; }
        string HelpUrl { get; set; }
        string BloomReachPixelTrackDomain { get; set; }
        string WebRootUrl { get; set; }
        string UIType { get; set; }
        string Consumer { get; set; }

        string DecisionEngineUrl { get; set; }
        string IntelRecAccount { get; set; }
        string IntelRecDomain { get; set; }
        string IntelRecInstance { get; set; }

        string StaticTranslationFileEndpoint { get; set; }

        // CMS ***
        string CmsEnvironmentBaseUrl { get; set; }
        string CmsUrlRelativePath { get; set; }
        string CmsHtmlUrlRelativePathSuffix { get; set; }
        string CmsPageId { get; set; }

        bool BloomReachTaxonomyEnabled { get; set; }

        string CustomerServiceTel { get; set; }

        IList<string> AvailableCMSStorefronts { get; set; }
        /// <summary>
        /// Typed as a concrete List, unlike the IList properties, so implementations must supply
        /// that exact type.
        /// </summary>
        List<string> ExcludedCollectionMenuItems { get; set; }

        bool IsInternational { get; set; }

        string BrandsAZUrl { get; set; }

        string SyriLorEventID { get; set; }
        string MainLogoTintColour { get; set; }

        IList<AdScreenIdentifier> AdScreenIdentifiers { get; }

        /// <summary>
        /// Answers per API URL rather than as one flag, so different URLs can give different
        /// results.
        /// </summary>
        bool IsConfigurablePDP(string apiUrl);
        /// <summary>
        /// Chooses an ad unit ID by screen name.
        /// </summary>
        string GetGoogleAdUnitID(string ScreenName);

        string BloomReachCachingCookieList { get; set; }
        string BloomReachCachingCookieName { get; set; }
        string BloomReachUidCookieName { get; set; }

        int KeepMeInTheLoopDelay { get; set; }
        IList<PremiumBrand> PremiumBrands { get; set; }

        string SaleEventAdminServiceBaseUrl { get; set; }
        string SaleEventSearchServiceBaseUrl { get; set; }
        string SaleEventOrderServiceBaseUrl { get; set; }

    }
}
