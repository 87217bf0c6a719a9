using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.LingeriePass.Analytics;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.LingeriePass
{
    /// <summary>
    /// What the lingerie pass options and recommendations pages share: the shopper's band and cup
    /// sizes and styles, the lingerie pass config and the styles it offers.
    /// </summary>
    public abstract class LingeriePassBaseViewModel : BaseViewModel
    {
        private string _bandSize;
        private string _cupSize;
        private string _lifestyles;
        private List<LingeriePassLifestyle> _lingeriePassLifestyles;
        private List<MonetateRecommendationList> _recommendedItems;
        private LingeriePassConfig _lingeriePassConfigResponse;

        protected LingeriePassBaseViewModel(
            IAnalyticsService analyticsService,
            IKeyValueStorageService keyValueStorageService,
            IFormsViewProvider formsViewProvider,
            IAppValueProvider appValueProvider)
        {
            AnalyticsService = analyticsService;
            KeyValueStorageService = keyValueStorageService;
            FormsViewProvider = formsViewProvider;
            AppValueProvider = appValueProvider;
            LingeriePassConfigResponse = appValueProvider.LingeriePassConfigResponse;
        }

        protected IAnalyticsService AnalyticsService { get; }

        protected IKeyValueStorageService KeyValueStorageService { get; }

        protected IFormsViewProvider FormsViewProvider { get; }

        protected IAppValueProvider AppValueProvider { get; }

        public string PageTitle => LingeriePassConfigResponse?.PageTitle ?? LingeriePassConstants.DefaultPageTitle;

        /// <summary>
        /// Setting the config also rebuilds the styles it offers.
        /// </summary>
        public LingeriePassConfig LingeriePassConfigResponse
        {
            get => _lingeriePassConfigResponse;
            protected set
            {
                _lingeriePassConfigResponse = value;
                VisibleLingeriePassLifestyles = value?.Lifestyles?.Where(x => x.IsVisible).ToList() ?? new List<LingeriePassLifestyle>();
            }
        }

        public List<LingeriePassLifestyle> VisibleLingeriePassLifestyles { get; private set; }

        public string BandSize
        {
            get => _bandSize;
            set => SetProperty(ref _bandSize, value);
        }

        public string CupSize
        {
            get => _cupSize;
            set => SetProperty(ref _cupSize, value);
        }

        /// <summary>
        /// The chosen styles' titles joined with ", ", as stored.
        /// </summary>
        public string Lifestyles
        {
            get => _lifestyles;
            set => SetProperty(ref _lifestyles, value);
        }

        public List<LingeriePassLifestyle> LingeriePassLifestyles
        {
            get => _lingeriePassLifestyles;
            set => SetProperty(ref _lingeriePassLifestyles, value);
        }

        public List<MonetateRecommendationList> RecommendedItems
        {
            get => _recommendedItems;
            set => SetProperty(ref _recommendedItems, value);
        }

        public void BackPressed()
        {
            AnalyticsService.TrackBackPressed();
        }
    }
}
