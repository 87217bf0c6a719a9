/*
 * Fetches catalogue data asynchronously: content by item or style code, item options, reviews, A–Z
 * brands, search results and sizing guides. Several methods take a full API URL rather than search
 * parameters. GetApiUrlFromPromotionUrl is the only synchronous method and produces such a URL
 * from a promotion URL. BaseAddress exposes the root Uri.
 */
using System;
using System.Threading.Tasks;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.AZBrands;
using AlmeTix.Shared.Models.SizeGuide;

namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface ITPCatalogueProvider
    {
        Uri BaseAddress { get; }

        Task<Content> GetContentFromItemCodeAsync(string itemCode);

        Task<Content> GetContentFromStyleCodeAsync(string styleCode);

        Task<ItemResponse> GetItemOptionsFromItemCodeAsync(string itemCode);

        /// <summary>
        /// Like GetItemOptionsFromItemCodeAsync, but also takes an option number for the linked
        /// item.
        /// </summary>
        Task<ItemResponse> GetItemOptionsFromItemCodeWithLinkedItemAsync(string itemCode, string optionNo);

        Task<ReviewResponse> GetReview(string productId, string sortBy);

        Task<BrandsResponse> GetAZBrandsContent(string apiUrl);

        /// <summary>
        /// Overload of GetReview that adds a page number, for callers that need reviews beyond the
        /// default page.
        /// </summary>
        Task<ReviewResponse> GetReview(string productId, string sortBy, int pageNumber);

        Task<SearchResponse> GetSearchResultsByCategory(string apiUrl);

        Task<SearchResponse> GetSearchResultsByKeyword(string apiUrl);

        Task<SearchResponse> GetSaleEventSearchResultsAsync(string apiUrl);

        string GetApiUrlFromPromotionUrl(string promotionUrl);

        Task<Models.SizeGuide.SizingGuide> GetSizingGuide(string productCode);
    }
}
