using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Pdp.Services
{
    /// <summary>
    /// The product page's personalised content (recommendations, banner, countdown) from Monetate.
    /// </summary>
    public class PdpMonetateSharedService : ObservableObject, IMonetateSharedService
    {
        private readonly IPdpContext _context;
        private readonly IMonetateService _monetateService;
        private MonetatePageContent _monetatePageContent;

        public PdpMonetateSharedService(IPdpContext context, IMonetateService monetateService)
        {
            _context = context;
            _monetateService = monetateService;
        }

        public MonetatePageContent MonetatePageContent
        {
            get => _monetatePageContent;
            private set => SetProperty(ref _monetatePageContent, value);
        }

        public async Task InitAsync()
        {
            var response = await _monetateService.GetDecisionResponse(MonetatePageType.productPage, _context.RawItemNumber);
            MonetatePageContent = _monetateService.FilterPageContent(response);
        }

        public void SendRecommendationsAnalyticsEvents()
        {
            var codes = MonetatePageContent?.RecommendationLists?
                .SelectMany(list => list.Items ?? Enumerable.Empty<MonetateProductFeed>())
                .Select(product => product.ItemNumber)
                .ToList();
            if (codes?.Count > 0)
            {
                _monetateService.TrackProductsViewed(codes);
            }
        }
    }
}
