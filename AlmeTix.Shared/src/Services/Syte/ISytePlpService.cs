using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Plp.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Syte
{
    /// <summary>
    /// Provides methods for strictly PLP based functions via Syte.
    /// </summary>
    public interface ISytePlpService
    {
        /// <summary>
        /// Returns a list of similar items from the API.
        /// </summary>
        /// <param name="itemNumber">Item number to find similar items to.</param>
        /// <param name="imageUrl">Image url of item to find similar items to.</param>
        /// <returns>A list of similar items.</returns>
        Task<IReadOnlyList<BasePlpItem>> GetSimilarItemsAsync(string itemNumber, string imageUrl);

        /// <summary>
        /// Returns a list of similar items from the API for a specified size only.
        /// </summary>
        /// <param name="itemNumber">Item number to find similar items to.</param>
        /// <param name="imageUrl">Image url of item to find similar items to.</param>
        /// <param name="size">Specific size item to return.</param>
        /// <returns>A list of similar items.</returns>
        Task<IReadOnlyList<BasePlpItem>> GetSimilarItemsToSizeAsync(string itemNumber, string imageUrl, FindSimilarSize size);

        /// <summary>
        /// Returns an items that goes well with the base item from the API.
        /// </summary>
        /// <param name="itemNumber">Item number to find similar items to.</param>
        /// <param name="imageUrl">Image url of item to find similar items to.</param>
        /// <returns>A list of <see cref="BasePlpItem">BasePlpItems</see>.</returns>
        Task<IReadOnlyList<BasePlpItem>> GetCompleteTheLookAsync(string itemNumber, string imageUrl);

        /// <summary>
        /// Returns a collection of <see cref="SyteVisualSearchObject">SyteVisualSearchObjects</see> created from <see cref="SyteBoundsResponse">SyteBoundsResponse</see>
        /// received from the server in response to a submitted image.
        /// </summary>
        /// <param name="imageData">Submitted image data.</param>
        /// <returns>A collection of visual search objects.</returns>
        Task<SyteBoundsResponse> GetVisualSearchObjectsAsync(byte[] imageData);

        /// <summary>
        /// Returns a suitable collection of source <see cref="BasePlpItem">BasePlpItems</see> from the
        /// <see cref="SyteVisualSearchObject">SyteVisualSearchObject</see>.
        /// </summary>
        /// <param name="visualSearchObject">Visual search object to search with.</param>
        /// <returns>Collection of <see cref="BasePlpItem">BasePlpItems</see>.</returns>
        Task<IReadOnlyList<BasePlpItem>> GetItemsForVisualSearchObjectAsync(SyteVisualSearchObject visualSearchObject);
    }
}
