using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services.Syte
{
    /// <summary>
    /// Find similar, complete the look and visual search from the shop's Syte service, under
    /// {BaseApiUrl}/syte/v1/{country}/{language}/, each product it answers as a PLP tile of its
    /// item number, title, price and image.
    /// </summary>
    public class SytePlpService : ISytePlpService
    {
        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IClientSession _clientSession;

        public SytePlpService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;
            _clientSession = clientSession;
            _apiRequestHandler.Initialize(null, clientSession.ApplicationSettingsProvider.SyteApiKey, null);
        }

        /// <summary>
        /// Read when asked, as the country and the API address can change while the app runs.
        /// </summary>
        private string BaseUrl => $"{_clientSession.ApplicationSettingsProvider.BaseApiUrl}/syte/v1/{_clientSession.Country?.CountryCode}/{_clientSession.SelectedLanguageCode}/";

        public Task<IReadOnlyList<BasePlpItem>> GetSimilarItemsAsync(string itemNumber, string imageUrl)
            => ItemsAsync($"similar/{itemNumber}");

        public Task<IReadOnlyList<BasePlpItem>> GetSimilarItemsToSizeAsync(string itemNumber, string imageUrl, FindSimilarSize size)
            => ItemsAsync($"similar/{itemNumber}?size={WebUtility.UrlEncode(size?.Name)}");

        public async Task<IReadOnlyList<BasePlpItem>> GetCompleteTheLookAsync(string itemNumber, string imageUrl)
        {
            var elements = await _apiRequestHandler.GetAsync<List<SyteCompleteTheLookElement>>(BaseUrl + $"completethelook/{itemNumber}");
            return Tiles(elements?.SelectMany(e => e.Items ?? new List<SyteProductItem>()));
        }

        public Task<SyteBoundsResponse> GetVisualSearchObjectsAsync(byte[] imageData)
            => _apiRequestHandler.PostAsync<SyteBoundsResponse>(BaseUrl + "bounds", imageData);

        public Task<IReadOnlyList<BasePlpItem>> GetItemsForVisualSearchObjectAsync(SyteVisualSearchObject visualSearchObject)
            => ItemsAsync($"items?label={WebUtility.UrlEncode(visualSearchObject?.MappedLabel)}");

        private async Task<IReadOnlyList<BasePlpItem>> ItemsAsync(string path)
            => Tiles(await _apiRequestHandler.GetAsync<List<SyteProductItem>>(BaseUrl + path));

        private static IReadOnlyList<BasePlpItem> Tiles(IEnumerable<SyteProductItem> items)
            => (items ?? Enumerable.Empty<SyteProductItem>())
                .Select(item => (BasePlpItem)new DefaultPlpItem
                {
                    ItemNumber = item.Sku,
                    Colors = new List<PlpItemColor> { new PlpItemColor { ImageUrl = item.ImageUrl, Title = item.Title, CurrentPrice = item.Price } }
                })
                .ToList();
    }
}
