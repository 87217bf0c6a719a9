using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Pdp.Services;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page: loads the product of one item number from the catalogue, holds the chosen
    /// style, colour and option, and builds the page's components, which follow it as their
    /// IPdpContext. PdpComponentHostPage shows the components' views in ComponentViewModels order.
    /// </summary>
    public class PdpComponentHostViewModel : ObservableObject, IPdpContext
    {
        /// <summary>
        /// The product's images, the title bar over the page, then top to bottom: brand header, price
        /// and title, fit, colour and size form (an e-voucher's design, value and recipient, a gift
        /// card's choices), code, links, descriptions, logos, recommendations.
        /// </summary>
        private static readonly Type[] ComponentTypes =
        {
            typeof(ImageCarouselComponentViewModel),
            typeof(TitleHeaderComponentViewModel),
            typeof(PremiumBrandsHeaderComponentViewModel),
            typeof(ProductInfoComponentViewModel),
            typeof(FitComponentViewModel),
            typeof(ProductFormComponentViewModel),
            typeof(EvoucherOptionsComponentViewModel),
            typeof(EvoucherDeliveryComponentViewModel),
            typeof(GiftCardOptionsComponentViewModel),
            typeof(ProductCodeComponentViewModel),
            typeof(DescriptionLinkComponentViewModel),
            typeof(ReviewsLinkComponentViewModel),
            typeof(ShareLinkComponentViewModel),
            typeof(EnhancedDescriptionComponentViewModel),
            typeof(EvoucherDescriptionComponentViewModel),
            typeof(AdditionalInfoComponentViewModel),
            typeof(LogosComponentViewModel),
            typeof(IntelRecsComponentViewModel),
        };

        private readonly string _itemNumber;
        private readonly IServiceProvider _serviceProvider;
        private readonly ITPCatalogueProvider _catalogueProvider;
        private readonly IProductTitleService _titleService;
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider;
        private readonly IClientSession _clientSession;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly PdpRatingsSharedService _ratings;
        private readonly PdpMonetateSharedService _monetate;

        private Content _content;
        private IReadOnlyList<ProductStyle> _styles = new List<ProductStyle>();
        private ProductStyle _leadStyle;
        private SubStyle _activeSubStyle;
        private CustomColor _activeColor;
        private ItemInfoOption _activeOption;
        private IReadOnlyList<ItemInfoOption> _options = new List<ItemInfoOption>();
        private IReadOnlyList<IComponentViewModel> _componentViewModels = new List<IComponentViewModel>();
        private double _scrollPosY;
        private bool _isLandscape;
        private bool _isCustomFeatureAnimationsActive;
        private bool _isInitialLoadComplete;
        private Task _loadTask;
        private bool _hasSizeGuide;

        public PdpComponentHostViewModel(string itemNumber, IServiceProvider serviceProvider, ITPCatalogueProvider catalogueProvider,
            IProductTitleService titleService, IItemCodeFormatProvider itemCodeFormatProvider, IClientSession clientSession,
            IFeatureService featureService, ITinyMessengerHub messengerHub)
        {
            _itemNumber = itemNumber;
            _serviceProvider = serviceProvider;
            _catalogueProvider = catalogueProvider;
            _titleService = titleService;
            _itemCodeFormatProvider = itemCodeFormatProvider;
            _clientSession = clientSession;
            _messengerHub = messengerHub;
            _isCustomFeatureAnimationsActive = featureService.IsFeatureActive("CustomAnimations");

            _ratings = serviceProvider.Construct<PdpRatingsSharedService>(this);
            _monetate = serviceProvider.Construct<PdpMonetateSharedService>(this);
            Ratings = _ratings;
            Monetate = _monetate;
            Bag = serviceProvider.Construct<PdpBagSharedService>(this);
            Favourites = serviceProvider.Construct<PdpFavouritesSharedService>(this);
            Sharing = serviceProvider.Construct<PdpSharingSharedService>(this);
            Brands = serviceProvider.Construct<PdpBrandsSharedService>(this);
            BackCommand = new RelayCommand(DeviceBackButtonPressed);
        }

        public IBagSharedService Bag { get; }
        public IFavouritesSharedService Favourites { get; }
        public ISharingSharedService Sharing { get; }
        public IRatingsSharedService Ratings { get; }
        public IMonetateSharedService Monetate { get; }
        public IBrandsSharedService Brands { get; }
        public ICommand BackCommand { get; }

        public event EventHandler<EventArgs> InitialLoadComplete;

        /// <summary>
        /// Set once the page has its product (or the images their first load); the first time it
        /// turns true, InitialLoadComplete is raised.
        /// </summary>
        public bool IsInitialLoadComplete
        {
            get => _isInitialLoadComplete;
            set
            {
                if (SetProperty(ref _isInitialLoadComplete, value) && value)
                {
                    InitialLoadComplete?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsCustomFeatureAnimationsActive => _isCustomFeatureAnimationsActive;

        /// <summary>
        /// The components in page order, built once the product is loaded.
        /// </summary>
        public IReadOnlyList<IComponentViewModel> ComponentViewModels
        {
            get => _componentViewModels;
            private set => SetProperty(ref _componentViewModels, value);
        }

        public string Title => _leadStyle == null ? null : _titleService.GetTitle(this);

        public string ItemNumber => ActiveColor?.ItemNumber ?? _itemNumber;
        public string PrimaryItemNumber => _itemNumber;
        public string RawItemNumber => ActiveColor?.RawItemNumber ?? _itemCodeFormatProvider.RemoveDashesInItemCode(_itemNumber);
        public string FormattedItemNumber => _itemCodeFormatProvider.FormatAsShortItemCode(RawItemNumber);
        public string ItemName => _content?.ProductName ?? LeadStyle?.Name;
        public string PersistedColor { get; set; }
        public bool HasEmbeddedProductInfo => false;
        public string BannerFragmentId => "pdp_" + RawItemNumber;
        public bool IsSaleEvent => _clientSession.IsSaleEventMode;
        public bool IsEvoucher => Regex.IsMatch(RawItemNumber ?? string.Empty, "^[Ee]00");
        public bool IsGiftCard => Regex.IsMatch(RawItemNumber ?? string.Empty, "^[Gg]00");
        public bool IsPersonalised => string.Equals(LeadStyle?.Personalisation, "Y", StringComparison.OrdinalIgnoreCase);
        public bool IsMadeToMeasure => LeadStyle?.FulfilmentType == "M";
        public Content Content => _content;
        public Department Department { get; private set; }
        public IReadOnlyList<ProductStyle> Styles => _styles;
        public ProductStyle LeadStyle => _leadStyle;
        public SubStyle ActiveSubStyle => _activeSubStyle;
        public CustomColor ActiveColor => _activeColor;
        public ItemInfoOption ActiveOption => _activeOption;
        public IReadOnlyList<ItemInfoOption> Options => _options;
        public EvoucherRecipientDetails EvoucherRecipientDetails { get; set; }
        public GiftCardDeliveryDetails GiftCardDeliveryDetails { get; set; }
        public GiftCardRecipientDetails GiftCardRecipientDetails { get; set; }
        public IDictionary<string, object> AdditionalAnalyticsAttributes { get; } = new Dictionary<string, object>();

        public double ScrollPosY
        {
            get => _scrollPosY;
            set => SetProperty(ref _scrollPosY, value);
        }

        public bool IsLandscape
        {
            get => _isLandscape;
            set => SetProperty(ref _isLandscape, value);
        }

        public bool HasSizeGuide
        {
            get => _hasSizeGuide;
            private set => SetProperty(ref _hasSizeGuide, value);
        }

        /// <summary>
        /// Loads the product, builds the components, selects the product's first style (and the
        /// persisted or opened colour), then starts the components and reports the first load as
        /// complete. The product is loaded once, however often this is called.
        /// </summary>
        public Task InitAsync() => _loadTask ??= LoadAsync();

        private async Task LoadAsync()
        {
            _content = await _catalogueProvider.GetContentFromItemCodeAsync(_itemNumber);
            if (_content?.Style == null || _content.RequestFailed)
            {
                _messengerHub.Publish(new PdpUnavailableMessage());
                return;
            }

            var departments = await _clientSession.DepartmentDataProvider.GetDepartmentsAsync();
            Department = departments?.FirstOrDefault(d => d.Name == _content.Style.Department);
            _styles = new List<ProductStyle> { _content.Style };
            OnPropertyChanged(nameof(Content));
            OnPropertyChanged(nameof(Styles));

            // Made before the first selection, so that each component follows it.
            var components = ComponentTypes
                .Select(type => (IComponentViewModel)_serviceProvider.Construct(type, this))
                .ToList();
            await SelectStyleAsync(_content.Style);
            await Task.WhenAll(components.Select(component => component.InitAsync()));
            ComponentViewModels = components;

            IsInitialLoadComplete = true;

            _ratings.InitAsync().FireAndForget();
            _monetate.InitAsync().FireAndForget();
            LoadSizeGuideAsync().FireAndForget();
        }

        /// <summary>
        /// The product has a size guide when the catalogue holds a valid one for it.
        /// </summary>
        private async Task LoadSizeGuideAsync()
        {
            var sizingGuide = await _catalogueProvider.GetSizingGuide(ItemNumber);
            HasSizeGuide = sizingGuide?.Valid ?? false;
        }

        public Task OnAppearingAsync() => Task.WhenAll(ComponentViewModels.Select(c => c.OnHostAppearingAsync()));

        public Task OnDisappearingAsync() => Task.WhenAll(ComponentViewModels.Select(c => c.OnHostDisappearingAsync()));

        /// <summary>
        /// PdpSelection carries no choice of its own, so the page goes back to its first selection.
        /// </summary>
        public Task SelectAllAsync(PdpSelection pdpSelection) => SelectStyleAsync(_styles.FirstOrDefault());

        public async Task SelectStyleAsync(ProductStyle style)
        {
            _leadStyle = style;
            OnPropertyChanged(nameof(LeadStyle));
            var subStyle = style?.SubStyle?.FirstOrDefault(s => s.Colours?.Any(IsOpenedColor) == true)
                ?? style?.SubStyle?.FirstOrDefault();
            await SelectSubStyleAsync(subStyle);
        }

        public async Task SelectSubStyleAsync(SubStyle subStyle)
        {
            _activeSubStyle = subStyle;
            OnPropertyChanged(nameof(ActiveSubStyle));
            var colors = subStyle?.Colours ?? new List<CustomColor>();
            await SelectColorAsync(colors.FirstOrDefault(IsOpenedColor) ?? colors.FirstOrDefault());
        }

        public async Task SelectColorAsync(CustomColor color)
        {
            if (color == null)
            {
                return;
            }

            PersistedColor = color.Colour;
            var itemResponse = await _catalogueProvider.GetItemOptionsFromItemCodeAsync(color.ItemNumber);
            _options = itemResponse?.ItemOptionInfo?.Options ?? new List<ItemInfoOption>();
            _activeOption = _options.Count == 1 ? _options[0] : null;
            _activeColor = color;
            OnPropertyChanged(nameof(Options));
            OnPropertyChanged(nameof(ActiveOption));
            OnPropertyChanged(nameof(ActiveColor));
            OnPropertyChanged(nameof(ItemNumber));
            OnPropertyChanged(nameof(FormattedItemNumber));
            OnPropertyChanged(nameof(Title));
        }

        public Task SelectOptionAsync(ItemInfoOption option)
        {
            _activeOption = option;
            OnPropertyChanged(nameof(ActiveOption));
            return Task.CompletedTask;
        }

        public void RaiseAbsoluteComponentViewModelsChanged()
        {
            OnPropertyChanged(nameof(ComponentViewModels));
        }

        public void CustomFeatureAnimationsComplete()
        {
            _isCustomFeatureAnimationsActive = false;
            OnPropertyChanged(nameof(IsCustomFeatureAnimationsActive));
        }

        /// <summary>
        /// The device's back button and the page's own back button both leave the page.
        /// </summary>
        public void DeviceBackButtonPressed()
        {
            Bag.UnsubscribePropertyChangedEvents();
            _messengerHub.Publish(new NavigateBackMessage());
        }

        private bool IsOpenedColor(CustomColor color) =>
            PersistedColor != null
                ? color.Colour == PersistedColor
                : color.RawItemNumber == _itemCodeFormatProvider.RemoveDashesInItemCode(_itemNumber);
    }
}
