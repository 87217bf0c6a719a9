using AlmeTix.Shared.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Recent searches are grouped under a storage key, so separate search contexts can keep
    /// separate histories.
    /// </summary>
    public interface ISearchHistoryService
    {
        /// <summary>
        /// Gets the search history for the provided storage key.
        /// </summary>
        /// <param name="key">Storage key.</param>
        /// <returns>List of recent searches.</returns>
        Task<IReadOnlyList<RecentSearch>> GetSearchHistoryAsync(string key);

        /// <summary>
        /// Deletes all search history for the provided storage key.
        /// </summary>
        /// <param name="key">Storage key to delete. Null is ignored.</param>
        Task ClearAllSearchHistoryAsync(string key);

        /// <summary>
        /// Deletes a single search history item for the provided storage key.
        /// </summary>
        /// <param name="key">Storage key for the search history.</param>
        /// <param name="searchTerm">Specific search term to remove.</param>
        Task RemoveSearchHistoryAsync(string key, string searchTerm);

        /// <summary>
        /// Saves the provided search term into the storage key for retrieval later.
        /// This will update the timestamp for recent searches.
        /// </summary>
        /// <param name="key">Storage key for search history.</param>
        /// <param name="searchTerm">Search term to save.</param>
        Task SaveRecentSearchAsync(string key, string searchTerm);
    }
}
