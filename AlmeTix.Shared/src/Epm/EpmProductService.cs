using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Epm.Modellers.Pdp;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Epm
{
    /// <summary>
    /// Product content and reviews from the EPM API, mapped into the app models by the PDP
    /// content modeller.
    /// </summary>
    public class EpmProductService : EpmServiceBase, IEpmProductService
    {
        private readonly IPdpContentModeller _pdpContentModeller;

        public EpmProductService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession, IPdpContentModeller pdpContentModeller)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
            _pdpContentModeller = pdpContentModeller;
        }

        public async Task<Content> GetContentFromItemCodeAsync(string itemCode)
        {
            var response = await GetAsync<GraphPdpResponse>($"products/{itemCode}");
            return response == null ? null : await _pdpContentModeller.ModelContentFromGraphPdpResponseAsync(response);
        }

        public async Task CompleteColorAsync(CustomColor colorToComplete)
        {
            var content = await GetContentFromItemCodeAsync(colorToComplete.ItemNumber);
            var loaded = content?.Style?.SubStyle?
                .SelectMany(subStyle => subStyle.Colours ?? Enumerable.Empty<CustomColor>())
                .FirstOrDefault(color => color.ItemNumber == colorToComplete.ItemNumber);
            if (loaded == null)
            {
                return;
            }

            colorToComplete.Colour ??= loaded.Colour;
            colorToComplete.Brand ??= loaded.Brand;
            colorToComplete.SearchDescription ??= loaded.SearchDescription;
            colorToComplete.ImageUrl ??= loaded.ImageUrl;
            colorToComplete.SwatchImageUrl ??= loaded.SwatchImageUrl;
            colorToComplete.AltImageImageURLs ??= loaded.AltImageImageURLs;
            colorToComplete.WasPrice ??= loaded.WasPrice;
            colorToComplete.FormattedCost ??= loaded.FormattedCost;
            colorToComplete.IsDiscounted = loaded.IsDiscounted;
            colorToComplete.IsInStock = loaded.IsInStock;
            colorToComplete.Media ??= loaded.Media;
            colorToComplete.PriceHistory ??= loaded.PriceHistory;
            colorToComplete.LegalWarningLogos ??= loaded.LegalWarningLogos;
        }

        public async Task<ReviewResponse> GetReviewsAsync(string productId)
        {
            var response = await GetAsync<EpmReviewResponse>($"products/{productId}/reviews");
            return response == null ? null : _pdpContentModeller.MapEpmReviewResponseToReviewResponse(response);
        }
    }
}
