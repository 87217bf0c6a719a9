using AlmeTix.Shared.Models;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Service to return store data from the mobile API.
    /// </summary>
    public interface IStoreService
    {
        /// <summary>
        /// Resets any locally cached data.
        /// </summary>
        void ResetService();

        /// <summary>
        /// Returns summary data for every store; cached data is dropped by ResetService.
        /// </summary>
        Task<StoreSummaryData> GetAllStoreSummaryDataAsync();

        /// <summary>
        /// Returns store types data.
        /// </summary>
        Task<StoreTypes> GetAllStoreTypesAsync();

        /// <summary>
        /// Returns store summary data for a branch.
        /// </summary>
        Task<StoreSummary> GetStoreDetailsForBranchIDAsync(string branchId);

        /// <summary>
        /// Performs a free text store search using the string provided.
        /// </summary>
        /// <param name="term">Text to use for searching.</param>
        /// <param name="pageNumber">Which page to return.</param>
        /// <returns>A collection of stores that match the search, and maximum page number.</returns>
        Task<StoreSummaryData> GetFreeTextStoreSearchResultsAsync(string term, int pageNumber);
    }
}
