using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Plp;

namespace AlmeTix.Shared.Pdp.Services
{
    /// <summary>
    /// The product page's heart: adds the active colour to favourites or takes it out, through the
    /// app's favourites service.
    /// </summary>
    public class PdpFavouritesSharedService : ObservableObject, IFavouritesSharedService
    {
        private readonly IPdpContext _context;
        private readonly IFavouritesService _favouritesService;

        public PdpFavouritesSharedService(IPdpContext context, IFavouritesService favouritesService)
        {
            _context = context;
            _favouritesService = favouritesService;
            ToggleHeartCommand = new RelayCommand(ToggleHeart);
            _favouritesService.FavouriteChanged += (s, e) => OnPropertyChanged(nameof(IsFavourite));
            _context.PropertyChanged += OnContextPropertyChanged;
        }

        public ICommand ToggleHeartCommand { get; }

        public bool IsFavourite => _context.ItemNumber != null && _favouritesService.IsFavourite(_context.ItemNumber);

        public bool CanFavouriteItem => !_context.IsEvoucher && !_context.IsGiftCard && !_context.IsSaleEvent;

        private void ToggleHeart()
        {
            if (!CanFavouriteItem)
            {
                return;
            }

            var color = _context.ActiveColor;
            if (IsFavourite)
            {
                _favouritesService.RemoveFromFavourites(_context.ItemNumber, _context.ItemName, () => OnPropertyChanged(nameof(IsFavourite)));
            }
            else if (!_favouritesService.HasMaxedFavourites())
            {
                _favouritesService.AddToFavourites(_context.ItemNumber, _context.Title, color?.ImageUrl, color?.FormattedCost, color?.Brand,
                    _context.ItemName, _context.LeadStyle?.Description, color?.SearchDescription, () => OnPropertyChanged(nameof(IsFavourite)),
                    null, _context.LeadStyle?.Department, _context.AdditionalAnalyticsAttributes);
            }

            OnPropertyChanged(nameof(IsFavourite));
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveColor))
            {
                OnPropertyChanged(nameof(IsFavourite));
            }
        }
    }
}
