using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;

namespace AlmeTix.Shared.Epm
{
    /// <summary>
    /// Product summaries from the EPM API: one item, or search items in batches of one request
    /// each; the caller matches the summaries to its items.
    /// </summary>
    public class EpmProductSummaryService : EpmServiceBase, IEpmProductSummaryService
    {
        public EpmProductSummaryService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
        }

        public Task<EpmPlpModels.ProductSummary> GetProductSummaryForItemCodeAsync(string itemCode, SearchItemType searchItemType = SearchItemType.Product, string fields = null)
            => GetAsync<EpmPlpModels.ProductSummary>(Query($"productsummary/{itemCode}", new Dictionary<string, string> { ["type"] = searchItemType.ToString(), ["fields"] = fields }));

        public async Task<List<EpmPlpModels.ProductSummary>> GetProductSummariesForSearchItemsAsync(List<EpmPlpModels.SearchItem> searchItems, int batchSize = 12)
        {
            var summaries = new List<EpmPlpModels.ProductSummary>();
            for (var start = 0; start < searchItems.Count; start += batchSize)
            {
                var batch = searchItems.Skip(start).Take(batchSize).ToList();
                var loaded = await GetAsync<List<EpmPlpModels.ProductSummary>>(Query("productsummary",
                    new Dictionary<string, string> { ["items"] = string.Join(",", batch.Select(item => item.ItemNumber)) })) ?? new List<EpmPlpModels.ProductSummary>();
                summaries.AddRange(loaded.Where(summary => summary != null));
            }
            return summaries;
        }
    }
}
