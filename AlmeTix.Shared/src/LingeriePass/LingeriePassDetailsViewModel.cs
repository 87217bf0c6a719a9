using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.LingeriePass.Analytics;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.LingeriePass
{
    /// <summary>
    /// Backs the lingerie pass options page: band and cup size (both required), the optional
    /// styles, saving them, and applying a promotion code to the bag.
    /// </summary>
    public class LingeriePassDetailsViewModel : LingeriePassBaseViewModel
    {
        private readonly IOrderService _orderService;
        private readonly ITranslationProvider _translationProvider;

        public LingeriePassDetailsViewModel(
            IAnalyticsService analyticsService,
            IKeyValueStorageService keyValueStorageService,
            IFormsViewProvider formsViewProvider,
            IAppValueProvider appValueProvider,
            IOrderService orderService,
            ITranslationProvider translationProvider)
            : base(analyticsService, keyValueStorageService, formsViewProvider, appValueProvider)
        {
            _orderService = orderService;
            _translationProvider = translationProvider;
        }

        /// <summary>
        /// Spinner positions, where 0 is the placeholder.
        /// </summary>
        public int SelectedBandSizeIndex { get; set; }

        public int SelectedCupSizeIndex { get; set; }

        public bool IsContinueButtonEnabled => !string.IsNullOrEmpty(BandSize) && !string.IsNullOrEmpty(CupSize);

        public string ApplyCodeSuccessfulMessage => _translationProvider.Translate(LingeriePassConstants.EpinValidText);

        /// <summary>
        /// Reads the config again, so the page shows what LaunchDarkly holds now.
        /// </summary>
        public void InitializeWithLaunchDarklyConfig()
        {
            LingeriePassConfigResponse = AppValueProvider.LingeriePassConfigResponse;
        }

        /// <summary>
        /// Reads the stored sizes and styles; each is empty when nothing is stored.
        /// </summary>
        public async Task LoadBraPassportSelectionsAsync()
        {
            BandSize = await KeyValueStorageService.LocalGetAsync(LingeriePassConstants.KeychainBandSize, string.Empty);
            CupSize = await KeyValueStorageService.LocalGetAsync(LingeriePassConstants.KeychainCupSize, string.Empty);
            Lifestyles = await KeyValueStorageService.LocalGetAsync(LingeriePassConstants.KeychainLifestyle, string.Empty);
        }

        /// <summary>
        /// Ticks the offered styles named in the stored styles text (matched as the recommendations
        /// page matches them).
        /// </summary>
        public Task InitializeLingeriePassDetailsAsync()
        {
            foreach (var lifestyle in VisibleLingeriePassLifestyles)
            {
                lifestyle.Selected = !string.IsNullOrEmpty(Lifestyles) && Lifestyles.Contains(lifestyle.Title);
            }

            LingeriePassLifestyles = VisibleLingeriePassLifestyles.Where(x => x.Selected).ToList();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds the styles text from the ticked styles.
        /// </summary>
        public void SetLifestyles()
        {
            LingeriePassLifestyles = VisibleLingeriePassLifestyles.Where(x => x.Selected).ToList();
            Lifestyles = string.Join(", ", LingeriePassLifestyles.Select(x => x.Title));
        }

        public void SaveLingeriePassSelections()
        {
            KeyValueStorageService.LocalInsertAsync(LingeriePassConstants.KeychainBandSize, BandSize ?? string.Empty).FireAndForget();
            KeyValueStorageService.LocalInsertAsync(LingeriePassConstants.KeychainCupSize, CupSize ?? string.Empty).FireAndForget();
            KeyValueStorageService.LocalInsertAsync(LingeriePassConstants.KeychainLifestyle, Lifestyles ?? string.Empty).FireAndForget();
            AnalyticsService.TrackSelectionsSubmitted(BandSize, CupSize, Lifestyles);
        }

        /// <summary>
        /// The shop answers "Applied" when the code is taken, or the reason it is not.
        /// </summary>
        public Task<string> ApplyPromoCodeAsync(string promoCode)
        {
            return _orderService.ApplyPromoCodeAsync(promoCode);
        }

        public void BandSizeSelectedTracking(string bandSize)
        {
            AnalyticsService.TrackBandSizeSelected(bandSize);
        }

        public void CupSizeSelectedTracking(string cupSize)
        {
            AnalyticsService.TrackCupSizeSelected(cupSize);
        }

        public void LifestylesSelectedTracking(string lifestyles)
        {
            AnalyticsService.TrackLifestylesSelected(lifestyles);
        }
    }
}
