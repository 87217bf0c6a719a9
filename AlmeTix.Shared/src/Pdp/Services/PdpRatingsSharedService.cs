using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp.Services
{
    /// <summary>
    /// The product's reviews: loads them from the catalogue and opens them through a ReviewMessage.
    /// </summary>
    public class PdpRatingsSharedService : ObservableObject, IRatingsSharedService
    {
        private readonly IPdpContext _context;
        private readonly ITPCatalogueProvider _catalogueProvider;
        private ReviewResponse _reviewResponse;

        public PdpRatingsSharedService(IPdpContext context, ITPCatalogueProvider catalogueProvider, ITinyMessengerHub messengerHub)
        {
            _context = context;
            _catalogueProvider = catalogueProvider;
            ShowReviewsCommand = new RelayCommand(() => messengerHub.Publish(new ReviewMessage(ReviewResponse, _context.RawItemNumber, _context.ItemName)));
        }

        public ReviewResponse ReviewResponse
        {
            get => _reviewResponse;
            set
            {
                SetProperty(ref _reviewResponse, value);
                OnPropertyChanged(nameof(AverageOverallRating));
                OnPropertyChanged(nameof(TotalReviewCount));
                OnPropertyChanged(nameof(ShouldShowRatings));
            }
        }

        public decimal? AverageOverallRating => ReviewResponse?.ReviewItem?.ReviewStatistics?.AverageOverallRating;

        public bool ShouldShowRatings => TotalReviewCount > 0;

        public int? TotalReviewCount => ReviewResponse?.ReviewItem?.ReviewStatistics?.TotalReviewCount;

        public ICommand ShowReviewsCommand { get; }

        public async Task InitAsync()
        {
            ReviewResponse = await _catalogueProvider.GetReview(_context.RawItemNumber, null);
        }
    }
}
