using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.SizeSelector
{
    /// <summary>
    /// The size list of the size selection sheet (SizeSelectionViewModel): sizes with their stock,
    /// stock check for sizes sold online out (when collect in store is on), similar items for sold
    /// out sizes, and add to bag. Choosing a size tells the listener at once and tells the host so
    /// it can reset a stock check made for another size.
    /// </summary>
    public class SizeSelectorReducedViewModel : BaseViewModel
    {
        private readonly IAnalyticsService _analytics;
        private readonly IFeatureService _featureService;
        private readonly ITranslationProvider _translationProvider;
        private List<SizeOption> _sizeOptions = new List<SizeOption>();
        private SizeOption _selectedSizeOption;

        public SizeSelectorReducedViewModel(IAnalyticsService analytics, IFeatureService featureService, ITranslationProvider translationProvider)
        {
            _analytics = analytics;
            _featureService = featureService;
            _translationProvider = translationProvider;
            AddToBagCommand = new RelayCommand(AddToBag);
            StockCheckCommand = new RelayCommand(() => StockCheckCommandAction?.Invoke());
        }

        public ISizeSelectorListener SizeSelectorListener { get; set; }

        /// <summary>
        /// Opens stock check and reserve for the chosen size.
        /// </summary>
        public Action StockCheckCommandAction { get; set; }

        /// <summary>
        /// Called with the text of each newly chosen size.
        /// </summary>
        public Action<string> ResetStockCheckStateOnSizeChanged { get; set; }

        public bool IsSaleEventItem { get; private set; }
        public ClearanceItemInfoItem ClearanceItemInfoItem { get; private set; }
        public string ItemNumber { get; private set; }
        public string ProductTitle { get; private set; }

        public List<SizeOption> SizeOptions
        {
            get => _sizeOptions;
            private set => SetProperty(ref _sizeOptions, value);
        }

        public SizeOption SelectedSizeOption
        {
            get => _selectedSizeOption;
            set
            {
                if (!SetProperty(ref _selectedSizeOption, value))
                {
                    return;
                }

                foreach (var option in SizeOptions)
                {
                    option.IsSelected = option == value;
                }

                if (value is null || !value.IsEnabled)
                {
                    return;
                }

                ResetStockCheckStateOnSizeChanged?.Invoke(value.Text);
                _analytics.SendEventToFirebase(AnalyticsConstants.SizeSelector.Category, AnalyticsConstants.SizeSelector.ParameterSizeSelect, value.Text);
                SizeSelectorListener?.ConfirmSizeSelection(SizeOptions.IndexOf(value));
            }
        }

        public ICommand AddToBagCommand { get; }

        public ICommand StockCheckCommand { get; }

        public void LoadProduct(bool isSaleEventItem, IReadOnlyList<ItemInfoOption> options, ItemInfoOption selectedOption, string itemNumber,
            ClearanceItemInfoItem clearanceItemInfoItem, string productTitle, IFindSimilarItemContext findSimilarItemContext)
        {
            IsSaleEventItem = isSaleEventItem;
            ClearanceItemInfoItem = clearanceItemInfoItem;
            ItemNumber = itemNumber;
            ProductTitle = productTitle;

            options ??= Array.Empty<ItemInfoOption>();
            var isCollectInStoreActive = _featureService.IsFeatureActive("CollectInStore");
            // Prices are shown beside the sizes only when the sizes are priced differently.
            var showPrices = options.Select(o => o.FormattedPrice).Distinct().Count() > 1;
            var findSimilarCommand = new RelayCommand<SizeOption>(size =>
                findSimilarItemContext?.ExecuteFindSimilar(new FindSimilarSize { Name = size?.Text, Description = size?.Text }));
            SizeOptions = SizeOptionHelper.GetSizes(options, showPrices, isCollectInStoreActive,
                findSimilarItemContext?.IsDepartmentAndCategorySupported() ?? false, findSimilarCommand,
                isCollectInStoreActive, _translationProvider.Translate("Sold Out Online")).ToList();

            var selectedIndex = selectedOption is null ? -1 : options.ToList().FindIndex(o => o.OptionNumber == selectedOption.OptionNumber);
            _selectedSizeOption = selectedIndex >= 0 ? SizeOptions[selectedIndex] : null;
            if (_selectedSizeOption != null)
            {
                _selectedSizeOption.IsSelected = true;
            }

            OnPropertyChanged(nameof(SelectedSizeOption));
            OnPropertyChanged(nameof(ProductTitle));
        }

        private void AddToBag()
        {
            if (SelectedSizeOption is null || !SelectedSizeOption.IsAvailableOnline)
            {
                return;
            }

            _analytics.SendEventToFirebase(AnalyticsConstants.SizeSelector.Category, AnalyticsConstants.SizeSelector.ParameterAddToCart, SelectedSizeOption.Text);
            SizeSelectorListener?.AddToBag();
        }
    }
}
