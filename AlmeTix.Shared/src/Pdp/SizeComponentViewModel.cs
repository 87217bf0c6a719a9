using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's size choice: the chosen size (or a prompt to choose one), which opens
    /// the size selector, and the size guide button where the product has a guide.
    /// </summary>
    public class SizeComponentViewModel : BasePdpComponentViewModel
    {
        private const string SizeGuideImage = "pdp_size_guide";
        private readonly IStringProvider _stringProvider;
        private readonly ITranslationProvider _translationProvider;
        private readonly ITinyMessengerHub _messengerHub;

        public SizeComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IStringProvider stringProvider,
            ITranslationProvider translationProvider, ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            _stringProvider = stringProvider;
            _translationProvider = translationProvider;
            _messengerHub = messengerHub;
            SizeSelectionCommand = new RelayCommand(OpenSizeSelector);
            SizeGuideCommand = new RelayCommand(() => _messengerHub.PublishAsync(new SizingGuideSelectedMessage(Context.ItemNumber)));
        }

        public string SizeSelectionText => _stringProvider.PdpSizeSelectionText;

        public string ChooseSizeSelectionText => _stringProvider.PdpChooseSizeSelectionText;

        public string SizeGuideText => _stringProvider.SizingGuideText;

        public string SizeGuideImageUrl => SizeGuideImage;

        public ItemInfoOption SelectedOption => Context?.ActiveOption;

        public bool HasSizeGuide => Context?.HasSizeGuide == true;

        public bool IsPremiumBrand => Shared?.Brands?.HasPremiumBrand == true;

        public string AccessibilitySelectedSizeLabel =>
            string.Format(_translationProvider.Translate("Selected size {0}"), SelectedOption?.Name);

        public string AccessibilityChangeSizeLabel => _translationProvider.Translate("Change size");

        public ICommand SizeSelectionCommand { get; }

        public ICommand SizeGuideCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveOption))
            {
                OnPropertyChanged(nameof(SelectedOption));
                OnPropertyChanged(nameof(AccessibilitySelectedSizeLabel));
            }
            else if (e.PropertyName == nameof(IPdpContext.HasSizeGuide))
            {
                OnPropertyChanged(nameof(HasSizeGuide));
            }
        }

        private void OpenSizeSelector()
        {
            // The chosen size is selected on the page; adding from the selector adds to the bag.
            _messengerHub.PublishAsync(new LaunchSizeSelectorMessage(
                option => Context.SelectOptionAsync(option).FireAndForget(),
                _ => Shared.Bag?.AddToBagCommand?.Execute(null),
                false,
                HasSizeGuide,
                Context.ItemName));
        }
    }
}
