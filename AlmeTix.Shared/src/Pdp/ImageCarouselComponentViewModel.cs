using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.VideoInApp;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's images of the active colour, with the buttons over them: play a video,
    /// zoom (super zoom), add to bag, favourite and back.
    /// </summary>
    public class ImageCarouselComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IPdpImageSetService _imageSetService;
        private readonly IAppValueProvider _valueProvider;
        private readonly IFeatureService _featureService;
        private readonly ITinyMessengerHub _messengerHub;
        private IReadOnlyList<ImageCarouselItem> _images = new List<ImageCarouselItem>();
        private int _position;

        public ImageCarouselComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IPdpImageSetService imageSetService,
            IAppValueProvider valueProvider, IFeatureService featureService, ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            _imageSetService = imageSetService;
            _valueProvider = valueProvider;
            _featureService = featureService;
            _messengerHub = messengerHub;
            OpenSuperZoomCommand = new RelayCommand(OpenSuperZoom);
            PlayVideoCommand = new RelayCommand(() => _messengerHub.Publish(new LaunchVideoMessage(CurrentItem?.VideoUrl)));
            InitialLoadCompleteCommand = new RelayCommand(() => Context.IsInitialLoadComplete = true);
            ImageLoadFailedCommand = new RelayCommand<string>(image => LoggingProvider.TrackError("PdpImageLoadFailed", image, stackTrace: null));
            UpdateImages();
        }

        public ImageCarouselConfig Config => _valueProvider.PdpImageCarouselViewConfig;

        public IReadOnlyList<ImageCarouselItem> Images
        {
            get => _images;
            private set => SetProperty(ref _images, value);
        }

        public int Position
        {
            get => _position;
            set
            {
                SetProperty(ref _position, value);
                OnPropertyChanged(nameof(CurrentItemIsVideo));
            }
        }

        public bool CurrentItemIsVideo => CurrentItem?.IsVideo == true;

        public bool CanOpenSuperZoom => Images.Count > 0 && !Context.IsEvoucher;

        public bool ShowZoomButton => CanOpenSuperZoom;

        public bool ShowIndicatorView => Images.Count > 1;

        public bool ShowSideAddToBagButton => !Context.IsEvoucher && !Context.IsGiftCard;

        public bool IsSideAddToBagAnimationEnabled => _featureService.IsFeatureActive("CustomAnimations");

        public bool ShowFavouriteButton => Shared.Favourites.CanFavouriteItem;

        public bool IsImageCarouselBackButtonVisible => !Context.IsLandscape;

        public ICommand OpenSuperZoomCommand { get; }

        public ICommand PlayVideoCommand { get; }

        public ICommand InitialLoadCompleteCommand { get; }

        public ICommand ImageLoadFailedCommand { get; }

        private ImageCarouselItem CurrentItem => Images.ElementAtOrDefault(Position);

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveColor))
            {
                UpdateImages();
            }
            else if (e.PropertyName == nameof(IPdpContext.IsLandscape))
            {
                OnPropertyChanged(nameof(IsImageCarouselBackButtonVisible));
            }
        }

        private void UpdateImages()
        {
            Images = Context.ActiveColor == null
                ? new List<ImageCarouselItem>()
                : _imageSetService.GenerateMainImageUrls(Context.ActiveColor, false, Context.IsEvoucher, Context.IsSaleEvent).ToList();
            Position = 0;
            OnPropertyChanged(nameof(CanOpenSuperZoom));
            OnPropertyChanged(nameof(ShowZoomButton));
            OnPropertyChanged(nameof(ShowIndicatorView));
            OnPropertyChanged(nameof(ShowSideAddToBagButton));
            OnPropertyChanged(nameof(ShowFavouriteButton));
        }

        private void OpenSuperZoom()
        {
            var color = Context.ActiveColor;
            _messengerHub.Publish(new SuperZoomMessage(
                _imageSetService.GenerateZoomImageUrls(color).ToList(),
                _imageSetService.GenerateZoomThumbnailImageUrls(color).ToList(),
                Position, Context.Title, Context.ItemNumber,
                (index, total) => Position = index,
                null));
        }
    }
}
