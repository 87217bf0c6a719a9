/*
 * Four async lookups that each return a read-only list of PLP items: similar items by code and
 * image, the same narrowed to a size, complete the look, and visual search results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Services.Syte;

namespace AlmeTix.Shared.FindSimilar
{
    public interface IFindSimilarService
    {
        Task<IReadOnlyList<BasePlpItem>> FindSimilarItemsAsync(string itemCode, string imageUrl);

        Task<IReadOnlyList<BasePlpItem>> FindSimilarItemsToSizeAsync(string itemCode, string imageUrl,
            FindSimilarSize size);

        Task<IReadOnlyList<BasePlpItem>> GetCompleteTheLookAsync(string itemCode, string imageUrl);

        Task<IReadOnlyList<BasePlpItem>> GetVisualSearchResultsAsync(SyteVisualSearchObject visualSearchObject);
    }
}
