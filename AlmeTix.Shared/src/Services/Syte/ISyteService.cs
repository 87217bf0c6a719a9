using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Syte
{
    /// <summary>
    /// Raw Syte API access returning Syte models; ISytePlpService offers the equivalent PLP item
    /// results.
    /// </summary>
    public interface ISyteService
    {
        /// <summary>
        /// Fetches a list of similar items from the API.
        /// </summary>
        /// <param name="itemNumber">Item number to find similar items to.</param>
        /// <param name="imageUrl">Image url of item to find similar items to.</param>
        /// <param name="filter">An optional filter to pass through to the endpoint as an option.</param>
        /// <returns>A list of sytems product items.</returns>
        Task<IReadOnlyList<SyteProductItem>> GetSimilarItemsAsync(string itemNumber, string imageUrl, string filter = null);

        /// <summary>
        /// Fetches a list of items that goes well with the base item from the API.
        /// </summary>
        /// <param name="itemNumber">Item number to find similar items to.</param>
        /// <param name="imageUrl">Image url of item to find similar items to.</param>
        /// <returns>A list of systems product items.</returns>
        Task<IReadOnlyList<SyteCompleteTheLookElement>> GetCompleteTheLookAsync(string itemNumber, string imageUrl);

        /// <summary>
        /// Returns a collection of <see cref="SyteVisualSearchObject">SyteVisualSearchObjects</see> created from <see cref="SyteBoundsResponse">SyteBoundsResponse</see>
        /// received from the server in response to a submitted image.
        /// </summary>
        /// <param name="imageData">Submitted image data.</param>
        /// <returns>A collection of visual search objects.</returns>
        Task<SyteBoundsResponse> GetVisualSearchObjectsAsync(byte[] imageData);

        /// <summary>
        /// Returns a suitable collection of source <see cref="SyteProductItem">SyteProductItems</see> from the
        /// <see cref="SyteVisualSearchObject">SyteVisualSearchObject</see>.
        /// </summary>
        /// <param name="visualSearchObject">Visual search object to search with.</param>
        /// <returns>Collection of <see cref="SyteProductItem">SyteProductItems</see>.</returns>
        Task<IReadOnlyList<SyteProductItem>> GetItemsForVisualSearchObjectAsync(SyteVisualSearchObject visualSearchObject);

        /// <summary>
        /// Resets any local data in the service.
        /// </summary>
        void ResetService();
    }
}
