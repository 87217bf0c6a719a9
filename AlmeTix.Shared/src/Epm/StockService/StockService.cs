using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Epm.StockService.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Epm.StockService
{
    /// <summary>
    /// Item and option stock from the EPM API; many item numbers go out in one request.
    /// </summary>
    public class StockService : EpmServiceBase, IStockService
    {
        public StockService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
        }

        public async Task<IReadOnlyList<ItemStockStatus>> GetItemStockStatusesByItemNumbersAsync(IEnumerable<string> itemNumbers)
            => await GetAsync<List<ItemStockStatus>>(ItemsQuery("stock/items", itemNumbers)) ?? new List<ItemStockStatus>();

        public Task<OptionStockStatuses> GetOptionStockStatusesByItemNumberAsync(string itemNumber)
            => GetAsync<OptionStockStatuses>($"stock/items/{itemNumber}/options");

        public async Task<IReadOnlyList<OptionStockStatuses>> GetOptionStockStatusesByItemNumbersAsync(IEnumerable<string> itemNumbers)
            => await GetAsync<List<OptionStockStatuses>>(ItemsQuery("stock/options", itemNumbers)) ?? new List<OptionStockStatuses>();

        private string ItemsQuery(string requestUri, IEnumerable<string> itemNumbers)
            => Query(requestUri, new Dictionary<string, string> { ["items"] = string.Join(",", itemNumbers ?? Enumerable.Empty<string>()) });
    }
}
