using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeZo.Configuration;
using TelmeZo.Models;
using TelmeZo.Models.SBChairs;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;

namespace TelmeZo.Services.Interfaces
{
    /// <summary>
    /// The catalogue API: configuration, navigation, home and landing pages, products and
    /// searches. One CatalogueService serves this and ITPCatalogueProvider.
    /// </summary>
    public interface ICatalogueService : ITPCatalogueProvider
    {
        void ResetService();

        Task<AlmeTix.Shared.Configuration.ApplicationConfiguration> GetApplicationConfigurationAsync();

        Task<ContentConfiguration> GetContentConfigurationAsync(string consumer, IReadOnlyList<string> activeCollections);

        Task<Homepage> GetAppHomepageAsync(string showDate, string cmsAppend);

        Task<Navigation> GetPrimaryNavigationAsync();

        Task<Homepage> GetDepartmentLandingPageForDepartmentAsync(string departmentUrl);

        Task<List<Shot>> GetShotsFromItemCodeAsync(string itemCode);

        Task<SearchResponse> GetClearanceSearchResultsByKeyword(string apiUrl);

        Task<SearchResponse> GetClearanceSearchResultsByKeyword(string keyword, string filters);

        Task<SearchResponse> GetSaleSearchResultsByKeyword(string apiUrl);

        Task<SearchResponse> GetSaleSearchResultsByKeyword(string keyword, string filters);

        Task<Content> GetProductPage(string pageReference);

        Task<SofaDataResponse> GetSBCContent(string apiUrl);

        Task<Navigation> GetClearanceSearchSetup();

        Task<ClearanceSaleStoreFront> GetClearanceStoreFrontSetup();

        Task<Navigation> GetSaleSearchSetup();

        Task<ClearanceSaleStoreFront> GetSaleStoreFrontSetup();

        Task<Navigation> GetClearanceSubCategories(string apiUrl);

        Task<Navigation> GetSaleSubCategories(string apiUrl);

        string GetCMSPageIdUrl(string pageId);

        Task<ICollection<AlmeTix.Shared.Models.PersonalisedItems.FlowerItemData>> GetOptionNumberAndSizeCodeBasedOnItemNumber(string itemCode);
    }
}
