using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.StoreReview;

namespace AlmeTix.Shared.AppReviewService
{
    /// <summary>
    /// A user who chooses to rate the app goes to its store review page. Otherwise the app asks
    /// for a review after each RequiredPurchasesToDisplayAppReview completed purchases, with the
    /// store's in-app prompt (in test mode during UI tests).
    /// </summary>
    public class AppReviewService : IAppReviewService
    {
        private const string PurchasesSinceReviewKey = "purchasesSinceAppReview";

        private readonly IStoreReview _storeReview;
        private readonly IAppValueProvider _appValueProvider;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IUITestBackdoorService _uiTestBackdoorService;

        public AppReviewService(IStoreReview storeReview, IAppValueProvider appValueProvider,
            IKeyValueStorageService keyValueStorageService, IUITestBackdoorService uiTestBackdoorService)
        {
            _storeReview = storeReview;
            _appValueProvider = appValueProvider;
            _keyValueStorageService = keyValueStorageService;
            _uiTestBackdoorService = uiTestBackdoorService;
        }

        public async Task RequestReviewAsync(bool isInitiatedByUser)
        {
            if (isInitiatedByUser)
            {
                _storeReview.OpenStoreReviewPage(_appValueProvider.PlayStoreId);
                return;
            }

            var purchases = await _keyValueStorageService.LocalGetAsync(PurchasesSinceReviewKey, 0) + 1;
            if (purchases < _appValueProvider.RequiredPurchasesToDisplayAppReview)
            {
                await _keyValueStorageService.LocalInsertAsync(PurchasesSinceReviewKey, purchases);
                return;
            }

            await _keyValueStorageService.LocalInsertAsync(PurchasesSinceReviewKey, 0);
            await _storeReview.RequestReview(_uiTestBackdoorService.IsUITest);
        }
    }

    public static class AppReviewServiceCollectionExtensions
    {
        /// <summary>
        /// The platform registers IStoreReview, the store it reviews in.
        /// </summary>
        public static IServiceCollection AddAppReviewServices(this IServiceCollection services)
            => services.AddSingleton<IAppReviewService, AppReviewService>();
    }
}
