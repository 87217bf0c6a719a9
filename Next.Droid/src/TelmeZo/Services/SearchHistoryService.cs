using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// Keeps each search context's recent searches in local storage under its key, newest first; a
    /// term searched again moves to the front (terms compare ignoring case).
    /// </summary>
    public class SearchHistoryService : ISearchHistoryService
    {
        private readonly IKeyValueStorageService _keyValueStorageService;

        public SearchHistoryService(IKeyValueStorageService keyValueStorageService)
        {
            _keyValueStorageService = keyValueStorageService;
        }

        public async Task<IReadOnlyList<RecentSearch>> GetSearchHistoryAsync(string key) =>
            await _keyValueStorageService.LocalGetAsync(key, new List<RecentSearch>()) ?? new List<RecentSearch>();

        public async Task ClearAllSearchHistoryAsync(string key)
        {
            if (key != null)
            {
                await _keyValueStorageService.LocalRemoveAsync(key);
            }
        }

        public async Task RemoveSearchHistoryAsync(string key, string searchTerm)
        {
            var searches = (await GetSearchHistoryAsync(key)).Where(s => !IsTerm(s, searchTerm)).ToList();
            await _keyValueStorageService.LocalInsertAsync(key, searches);
        }

        public async Task SaveRecentSearchAsync(string key, string searchTerm)
        {
            if (string.IsNullOrWhiteSpace(searchTerm))
            {
                return;
            }

            var searches = (await GetSearchHistoryAsync(key)).Where(s => !IsTerm(s, searchTerm)).ToList();
            searches.Insert(0, new RecentSearch { SearchTerm = searchTerm });
            await _keyValueStorageService.LocalInsertAsync(key, searches);
        }

        private static bool IsTerm(RecentSearch search, string searchTerm) =>
            string.Equals(search?.SearchTerm, searchTerm, StringComparison.OrdinalIgnoreCase);
    }
}
