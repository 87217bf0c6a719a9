/*
 * Stock lookups by item number: item statuses for many numbers, option statuses for one or many,
 * each asynchronous, with read-only lists from the bulk calls, plus a reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Epm.StockService.Models;

namespace AlmeTix.Shared.Epm.StockService
{
    public interface IStockService
    {
        Task<IReadOnlyList<ItemStockStatus>> GetItemStockStatusesByItemNumbersAsync(IEnumerable<string> itemNumbers);
        Task<OptionStockStatuses> GetOptionStockStatusesByItemNumberAsync(string itemNumber);
        Task<IReadOnlyList<OptionStockStatuses>> GetOptionStockStatusesByItemNumbersAsync(IEnumerable<string> itemNumbers);
        void ResetService();
    }
}
