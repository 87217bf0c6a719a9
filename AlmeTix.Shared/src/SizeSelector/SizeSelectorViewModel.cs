using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;

namespace AlmeTix.Shared.SizeSelector
{
    /// <summary>
    /// The size selector popup: lists the product's sizes, keeps the chosen one and hands it, the
    /// add to bag and the sizing guide to its listener (the platform dialog).
    /// </summary>
    public class SizeSelectorViewModel : BaseViewModel
    {
        private readonly IAnalyticsService _analytics;
        private readonly IFeatureService _featureService;
        private readonly ITranslationProvider _translationProvider;
        private List<SizeOption> _sizeOptions = new List<SizeOption>();
        private SizeOption _selectedSizeOption;
        private bool _isSizingGuideOpen;
        private bool _shouldChangeGuideVisibility;
        private bool _showSizingGuideLink;
        private bool _isInWishList;
        private Thickness _safeAreaPadding;

        public SizeSelectorViewModel(IAnalyticsService analytics, IFeatureService featureService, ITranslationProvider translationProvider)
        {
            _analytics = analytics;
            _featureService = featureService;
            _translationProvider = translationProvider;

            ClosePopupCommand = new RelayCommand(() => SizeSelectorListener?.ClosePopup());
            SelectionChangedCommand = new RelayCommand(SelectionChanged);
            AddToBagCommand = new RelayCommand(AddToBag);
            ShowViewSizeGuideCommand = new RelayCommand(ShowViewSizeGuide);
            ChevronClickedCommand = new RelayCommand(() => IsSizingGuideOpen = false);
            ToggleWishListCommand = new RelayCommand(ToggleWishList);
        }

        public ISizeSelectorListener SizeSelectorListener { get; set; }

        /// <summary>
        /// Native id of the view that hosts an embedded sizing guide (set by the platform renderer).
        /// </summary>
        public int ControlId { get; set; }

        /// <summary>
        /// True: a chosen size is confirmed to the listener at once; false: only on add to bag.
        /// </summary>
        public bool ShouldImmediatelyUpdateSize { get; set; }

        public bool IsSaleEventItem { get; private set; }
        public bool IsGiftCard { get; private set; }
        public bool IsPremiumBrand { get; private set; }
        public ClearanceItemInfoItem ClearanceItemInfoItem { get; private set; }
        public string ItemNumber { get; private set; }
        public SizingGuideVisibility SizingGuideVisibility { get; private set; } = SizingGuideVisibility.ShowNone;
        public Models.SizeGuide.SizingGuide SizeGuide { get; private set; }

        public List<SizeOption> SizeOptions
        {
            get => _sizeOptions;
            private set => SetProperty(ref _sizeOptions, value);
        }

        public SizeOption SelectedSizeOption
        {
            get => _selectedSizeOption;
            set => SetProperty(ref _selectedSizeOption, value);
        }

        /// <summary>
        /// Index of the chosen size in the loaded options, or -1.
        /// </summary>
        public int SelectedSizeOptionIndex => _selectedSizeOption is null ? -1 : SizeOptions.IndexOf(_selectedSizeOption);

        public bool IsSizingGuideOpen
        {
            get => _isSizingGuideOpen;
            set
            {
                if (SetProperty(ref _isSizingGuideOpen, value))
                {
                    ShouldChangeGuideVisibility = true;
                    OnPropertyChanged(nameof(MainHeaderText));
                }
            }
        }

        public bool ShouldChangeGuideVisibility
        {
            get => _shouldChangeGuideVisibility;
            set => SetProperty(ref _shouldChangeGuideVisibility, value);
        }

        public string MainHeaderText => _translationProvider.Translate(IsSizingGuideOpen ? "Sizing Guide" : IsGiftCard ? "Choose Value" : "Choose Size");

        public string GuideButtonText => _translationProvider.Translate("View Sizing Guide");

        public bool ShowSizingGuideLink
        {
            get => _showSizingGuideLink;
            private set => SetProperty(ref _showSizingGuideLink, value);
        }

        public bool CanWishListItem { get; set; }

        public bool IsInWishList
        {
            get => _isInWishList;
            set => SetProperty(ref _isInWishList, value);
        }

        public Thickness SafeAreaPadding
        {
            get => _safeAreaPadding;
            set => SetProperty(ref _safeAreaPadding, value);
        }

        public ICommand ClosePopupCommand { get; }
        public ICommand SelectionChangedCommand { get; }
        public ICommand AddToBagCommand { get; }
        public ICommand ShowViewSizeGuideCommand { get; }
        public ICommand ChevronClickedCommand { get; }
        public ICommand ToggleWishListCommand { get; }

        public void SendEventToAnalyticsOfOpenedSizeSelector(bool isSideAddToBagClicked)
        {
            _analytics.SendEventToFirebase(AnalyticsConstants.SizeSelector.Category, AnalyticsConstants.SizeSelector.ParameterSizeSelect,
                isSideAddToBagClicked ? AnalyticsConstants.SizeSelector.ValueOpen : AnalyticsConstants.SizeSelector.ValueOpened);
        }

        /// <summary>
        /// ShowNone when the product has no guide or neither sizing guide feature is on.
        /// </summary>
        public SizingGuideVisibility ShouldShowSizingGuideElement(bool hasSizingGuide) => SizingGuideVisibilityFor(_featureService, hasSizingGuide);

        internal static SizingGuideVisibility SizingGuideVisibilityFor(IFeatureService featureService, bool hasSizingGuide)
        {
            var legacy = featureService.IsFeatureActive(FeatureConstants.LegacySizingGuide);
            var newDesign = featureService.IsFeatureActive(FeatureConstants.NewSizingGuide);
            if (!hasSizingGuide || (!legacy && !newDesign))
                return SizingGuideVisibility.ShowNone;
            return legacy && newDesign ? SizingGuideVisibility.ShowBoth : legacy ? SizingGuideVisibility.ShowLegacy : SizingGuideVisibility.ShowNewDesign;
        }

        public void LoadProduct(bool isSaleEventItem, IReadOnlyList<ItemInfoOption> options, ItemInfoOption selectedOption, string itemNumber,
            ClearanceItemInfoItem clearanceItemInfoItem, SizingGuideVisibility sizeGuide, bool isGiftCard, bool isPremiumBrand)
        {
            IsSaleEventItem = isSaleEventItem;
            ClearanceItemInfoItem = clearanceItemInfoItem;
            ItemNumber = itemNumber;
            SizingGuideVisibility = sizeGuide;
            IsGiftCard = isGiftCard;
            IsPremiumBrand = isPremiumBrand;
            OnPropertyChanged(nameof(MainHeaderText));

            options ??= Array.Empty<ItemInfoOption>();
            // Prices are shown beside the sizes only when the sizes are priced differently.
            var showPrices = options.Select(o => o.FormattedPrice).Distinct().Count() > 1;
            SizeOptions = SizeOptionHelper.GetSizes(options, showPrices, allowStockCheck: false, allowFindSimilar: false, findSimilarCommand: null).ToList();

            var selectedIndex = selectedOption is null ? -1 : options.ToList().FindIndex(o => o.OptionNumber == selectedOption.OptionNumber);
            SelectedSizeOption = selectedIndex >= 0 ? SizeOptions[selectedIndex] : null;
            if (SelectedSizeOption != null)
                SelectedSizeOption.IsSelected = true;
        }

        /// <summary>
        /// Loads the product's sizing guide when one is to be shown; the link shows once a valid
        /// guide has arrived.
        /// </summary>
        public void GetSizingGuideIfNeeded(Func<string, Task<Models.SizeGuide.SizingGuide>> getSizingGuide)
        {
            if (SizingGuideVisibility == SizingGuideVisibility.ShowNone || string.IsNullOrEmpty(ItemNumber))
                return;
            LoadSizingGuideAsync(getSizingGuide).FireAndForget();
        }

        private async Task LoadSizingGuideAsync(Func<string, Task<Models.SizeGuide.SizingGuide>> getSizingGuide)
        {
            SizeGuide = await getSizingGuide(ItemNumber);
            ShowSizingGuideLink = SizeGuide?.Valid ?? false;
        }

        private void SelectionChanged()
        {
            foreach (var option in SizeOptions)
                option.IsSelected = option == SelectedSizeOption;

            if (SelectedSizeOption is null || !SelectedSizeOption.IsEnabled)
                return;

            _analytics.SendEventToFirebase(AnalyticsConstants.SizeSelector.Category, AnalyticsConstants.SizeSelector.ParameterSizeSelect, SelectedSizeOption.Text);
            if (ShouldImmediatelyUpdateSize)
                SizeSelectorListener?.ConfirmSizeSelection(SelectedSizeOptionIndex);
        }

        private void AddToBag()
        {
            if (SelectedSizeOption is null || !SelectedSizeOption.IsEnabled)
                return;

            _analytics.SendEventToFirebase(AnalyticsConstants.SizeSelector.Category, AnalyticsConstants.SizeSelector.ParameterAddToCart, SelectedSizeOption.Text);
            if (!ShouldImmediatelyUpdateSize)
                SizeSelectorListener?.ConfirmSizeSelection(SelectedSizeOptionIndex);
            SizeSelectorListener?.AddToBag();
        }

        private void ShowViewSizeGuide()
        {
            _analytics.SendEventToFirebase(AnalyticsConstants.SizeSelector.Category, AnalyticsConstants.SizeSelector.ParameterGuideSelect, AnalyticsConstants.SizeSelector.ValueOpen);
            IsSizingGuideOpen = true;
            SizeSelectorListener?.ShowViewSizeGuide(ControlId, ItemNumber, SizingGuideVisibility);
        }

        private void ToggleWishList()
        {
            IsInWishList = !IsInWishList;
            SizeSelectorListener?.ToggleHeart();
        }
    }
}
