/*
 * Fetches product summaries singly by item code or in bulk for a list of search items, plus a
 * reset; the alias lets EpmPlpModels name the Plp types.
 */
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Epm.Modellers.Plp;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Epm
{
    public interface IEpmProductSummaryService
    {
        /// <summary>
        /// Omitted arguments mean a Product search item type and null fields.
        /// </summary>
        Task<EpmPlpModels.ProductSummary> GetProductSummaryForItemCodeAsync(string itemCode, SearchItemType searchItemType = SearchItemType.Product, string fields = null);
        Task<List<EpmPlpModels.ProductSummary>> GetProductSummariesForSearchItemsAsync(List<EpmPlpModels.SearchItem> searchItems, int batchSize = 12);
        void ResetService();
    }
}
