using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    /// <summary>
    /// One ribbon of recommended products (Monetate list) on the product page or the bag; a tap on
    /// a product opens it.
    /// </summary>
    public class RecommendationViewModel : BaseViewModel, IRecommendationViewModel
    {
        private const string ProductDetailsPageType = "productDetailsPage";

        private readonly ITinyMessengerHub _messengerHub;
        private readonly IAnalyticsService _analyticsService;
        private readonly IFeatureService _featureService;
        private readonly ICommand _itemSelectedCommand;
        private bool _isVisible;
        private string _pageType;
        private MonetateRecommendationList _recommendationList;
        private IReadOnlyList<RecommendationListItem> _items = new List<RecommendationListItem>();

        public RecommendationViewModel(ITinyMessengerHub messengerHub, IAnalyticsService analyticsService, IFeatureService featureService)
        {
            _messengerHub = messengerHub;
            _analyticsService = analyticsService;
            _featureService = featureService;
            _itemSelectedCommand = new RelayCommand<RecommendationListItemProduct>(ItemSelected);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        /// <summary>
        /// On the product page, with stacked recommendations on, the items are listed one under
        /// the other instead of in a horizontal ribbon.
        /// </summary>
        public bool IsStacked => _pageType == ProductDetailsPageType && _featureService.IsFeatureActive(FeatureConstants.PdpStackedIntelRecs);

        public string Title => _recommendationList?.Title?.text ?? string.Empty;

        public string AutomationId => _recommendationList?.Title?.component;

        public bool ShowItemDescription { get; set; }

        public bool IsEmbeddedNativelyInNext { get; set; }

        public bool HeadingLabelForceTitleCase { get; set; }

        public IReadOnlyList<RecommendationListItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        public void InitViewModel(MonetateRecommendationList recommendationList, string pageType)
        {
            _recommendationList = recommendationList;
            _pageType = pageType;
            Items = (recommendationList?.Items ?? new List<MonetateProductFeed>())
                .Select(feed => new RecommendationListItemProduct(feed) { ItemSelectedCommand = _itemSelectedCommand })
                .ToList();
            IsVisible = Items.Count > 0;
            OnPropertyChanged(nameof(Title));
            OnPropertyChanged(nameof(AutomationId));
            OnPropertyChanged(nameof(IsStacked));
        }

        /// <summary>
        /// True locks the page's side drawer while the ribbon is dragged; false frees it.
        /// </summary>
        public void DispatchDrawerLayoutStateMessage(bool isLock)
        {
            _messengerHub.PublishAsync(new DrawerLayoutStateMessage(isLock));
        }

        private void ItemSelected(RecommendationListItemProduct item)
        {
            if (item?.Feed is null)
                return;

            _messengerHub.PublishAsync(new ProductSelectedMessage(null, item.Feed.ItemNumber, source: SourceContextType.IntelRecs));
            _analyticsService.SendEventToFirebase(AnalyticsConstants.ProductRecommendationName, new List<IRecommendedItem> { item.Feed },
                new Dictionary<object, object> { ["list_name"] = Title, ["page_type"] = _pageType ?? string.Empty });
        }
    }
}
