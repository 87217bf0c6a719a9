using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's colour choice: the colours of the active fit as chips, or, past the
    /// app's maximum chip count, a drop-down that opens the colour popup. Choosing a colour
    /// selects it on the page.
    /// </summary>
    public class ColorComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IStringProvider _stringProvider;
        private readonly IAppValueProvider _valueProvider;
        private readonly IPdpAccessibilityService _accessibilityService;
        private readonly ITranslationProvider _translationProvider;
        private readonly ITinyMessengerHub _messengerHub;
        private IReadOnlyList<CustomColorItemViewModel> _availableColors = new List<CustomColorItemViewModel>();

        public ColorComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IStringProvider stringProvider,
            IAppValueProvider valueProvider, IPdpAccessibilityService accessibilityService, ITranslationProvider translationProvider,
            ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            _stringProvider = stringProvider;
            _valueProvider = valueProvider;
            _accessibilityService = accessibilityService;
            _translationProvider = translationProvider;
            _messengerHub = messengerHub;
            SelectColorCommand = new RelayCommand<CustomColor>(color => Context.SelectColorAsync(color).FireAndForget());
            ColorDropDownCommand = new RelayCommand(OpenColorPopup);
            UpdateColors();
        }

        public string ColorSelectionText => _stringProvider.PdpColorSelectionText;

        public string AccessibilityChangeColorLabel => _translationProvider.Translate("Change colour");

        public CustomColor ActiveColor => Context?.ActiveColor;

        public IReadOnlyList<CustomColorItemViewModel> AvailableColors
        {
            get => _availableColors;
            private set => SetProperty(ref _availableColors, value);
        }

        public bool ShowColorDropDown => AvailableColors.Count > _valueProvider.PdpMaximumColorChipCount;

        public bool ShowColorChips => !ShowColorDropDown;

        public ICommand SelectColorCommand { get; }

        public ICommand ColorDropDownCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveColor) || e.PropertyName == nameof(IPdpContext.ActiveSubStyle))
            {
                UpdateColors();
            }
        }

        private void UpdateColors()
        {
            var colors = (Context?.ActiveSubStyle?.Colours ?? new List<CustomColor>())
                .Select(color => new CustomColorItemViewModel(color, color == Context.ActiveColor))
                .ToList();
            colors.ForEach(_accessibilityService.UpdateColourAccessibilityLabel);
            AvailableColors = colors;
            OnPropertyChanged(nameof(ActiveColor));
            OnPropertyChanged(nameof(ShowColorDropDown));
            OnPropertyChanged(nameof(ShowColorChips));
        }

        private void OpenColorPopup()
        {
            _messengerHub.PublishAsync(new LaunchColorPopupMessage(this, Context.ItemNumber, Context.ItemName, AvailableColors,
                option => Context.SelectColorAsync(AvailableColors.FirstOrDefault(c => c.Item.ItemNumber == option.ItemNumber)?.Item).FireAndForget()));
        }
    }
}
