using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TinyMessenger;
using AlmeTix.Shared.IntelligentRecommendations;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's recommendation ribbons: one RecommendationViewModel per Monetate list
    /// of the page's content, rebuilt when that content arrives.
    /// </summary>
    public class IntelRecsComponentViewModel : BasePdpComponentViewModel
    {
        private const string PageType = "productDetailsPage";

        private readonly ITinyMessengerHub _messengerHub;
        private readonly IAnalyticsService _analyticsService;
        private readonly IFeatureService _featureService;
        private IReadOnlyList<RecommendationViewModel> _recommendationListViewModels = new List<RecommendationViewModel>();

        public IntelRecsComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub,
            IAnalyticsService analyticsService, IFeatureService featureService) : base(context, loggingProvider)
        {
            _messengerHub = messengerHub;
            _analyticsService = analyticsService;
            _featureService = featureService;
            if (Shared?.Monetate != null)
            {
                Shared.Monetate.PropertyChanged += OnMonetatePropertyChanged;
                Update();
            }
        }

        public override bool IsVisible => RecommendationListViewModels.Count > 0;

        public IReadOnlyList<RecommendationViewModel> RecommendationListViewModels
        {
            get => _recommendationListViewModels;
            private set
            {
                SetProperty(ref _recommendationListViewModels, value);
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        private void OnMonetatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IMonetateSharedService.MonetatePageContent))
                Update();
        }

        private void Update()
        {
            var lists = Shared.Monetate.MonetatePageContent?.RecommendationLists ?? new List<Models.Monetate.MonetateRecommendationList>();
            RecommendationListViewModels = lists.Where(list => list.Items?.Count > 0).Select(list =>
            {
                var viewModel = new RecommendationViewModel(_messengerHub, _analyticsService, _featureService);
                viewModel.InitViewModel(list, PageType);
                return viewModel;
            }).ToList();
        }
    }
}
