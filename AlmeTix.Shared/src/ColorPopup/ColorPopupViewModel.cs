using AlmeTix.Shared.Core;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.ColorPopup
{
    /// <summary>
    /// The "Choose Colour" popup of a product: one option per colour, the current colour
    /// selected. Choosing a colour confirms it to the listener; closing tells the listener too.
    /// </summary>
    public class ColorPopupViewModel : BaseViewModel, IHasTitle
    {
        private readonly IColorPopupMappingService _mappingService;
        private readonly IColorPopupAccessibilityService _accessibilityService;
        private IReadOnlyList<ColorPopupOption> _productColors = new List<ColorPopupOption>();
        private ColorPopupOption _selectedColor;

        public ColorPopupViewModel(IColorPopupMappingService mappingService, IColorPopupAccessibilityService accessibilityService)
        {
            _mappingService = mappingService;
            _accessibilityService = accessibilityService;

            ClosePopupCommand = new RelayCommand(() => ColorPopupListener?.ClosePopup());
            ColorChangeSelectionCommand = new RelayCommand(ConfirmSelection);
        }

        public IColorPopupListener ColorPopupListener { get; set; }

        public string ItemNumber { get; private set; }

        public string Title { get; private set; }

        public IReadOnlyList<ColorPopupOption> ProductColors
        {
            get => _productColors;
            private set => SetProperty(ref _productColors, value);
        }

        public ColorPopupOption SelectedColor
        {
            get => _selectedColor;
            set => SetProperty(ref _selectedColor, value);
        }

        public ICommand ClosePopupCommand { get; }

        public ICommand ColorChangeSelectionCommand { get; }

        public void SetProductColors(string itemNumber, string title, IReadOnlyList<CustomColorItemViewModel> productColors)
        {
            ItemNumber = itemNumber;
            Title = title;

            var options = _mappingService.MapCustomColorItemViewModelToProductColorPopupOption(productColors ?? new List<CustomColorItemViewModel>());
            _accessibilityService.UpdateAccessibilityLabels(options);
            ProductColors = options;
            SelectedColor = options.FirstOrDefault(option => option.IsSelected);
        }

        private void ConfirmSelection()
        {
            // The selection the popup opened with is not a new choice.
            if (SelectedColor == null || SelectedColor.IsSelected)
            {
                return;
            }

            ColorPopupListener?.ConfirmColorSelection(SelectedColor);
        }
    }
}
