using System.Linq;
using System.Threading.Tasks;
using TelmeZo.Services;
using Xunit;

namespace AlmeTix.Tests
{
    public class SearchHistoryServiceTests
    {
        [Fact]
        public async Task ASearchedAgainTermMovesToTheFrontOfItsKeysHistory()
        {
            var service = new SearchHistoryService(new AkavacheKeyValueStorageService());

            await service.SaveRecentSearchAsync("recentSearches-test", "shirts");
            await service.SaveRecentSearchAsync("recentSearches-test", "jeans");
            await service.SaveRecentSearchAsync("recentSearches-test", "Shirts");

            var history = await service.GetSearchHistoryAsync("recentSearches-test");
            Assert.Equal(new[] { "Shirts", "jeans" }, history.Select(s => s.SearchTerm));
            Assert.Empty(await service.GetSearchHistoryAsync("recentSearches-other"));
        }
    }
}
