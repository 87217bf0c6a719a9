using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Services.Syte;

namespace AlmeTix.Shared.FindSimilar
{
    /// <summary>
    /// Find similar, complete the look and visual search, answered by Syte as PLP items.
    /// </summary>
    public class FindSimilarService : IFindSimilarService
    {
        private readonly ISytePlpService _sytePlpService;

        public FindSimilarService(ISytePlpService sytePlpService)
        {
            _sytePlpService = sytePlpService;
        }

        public Task<IReadOnlyList<BasePlpItem>> FindSimilarItemsAsync(string itemCode, string imageUrl)
            => _sytePlpService.GetSimilarItemsAsync(itemCode, imageUrl);

        public Task<IReadOnlyList<BasePlpItem>> FindSimilarItemsToSizeAsync(string itemCode, string imageUrl, FindSimilarSize size)
            => _sytePlpService.GetSimilarItemsToSizeAsync(itemCode, imageUrl, size);

        public Task<IReadOnlyList<BasePlpItem>> GetCompleteTheLookAsync(string itemCode, string imageUrl)
            => _sytePlpService.GetCompleteTheLookAsync(itemCode, imageUrl);

        public Task<IReadOnlyList<BasePlpItem>> GetVisualSearchResultsAsync(SyteVisualSearchObject visualSearchObject)
            => _sytePlpService.GetItemsForVisualSearchObjectAsync(visualSearchObject);
    }
}
