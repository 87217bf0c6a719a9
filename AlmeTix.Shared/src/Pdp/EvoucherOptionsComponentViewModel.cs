using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The e-voucher's design and value: the design is chosen in the design selector (a colour of
    /// the product), the value among the product's options.
    /// </summary>
    public class EvoucherOptionsComponentViewModel : ValueOptionsComponentViewModel
    {
        public EvoucherOptionsComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            DesignSelectionCommand = new RelayCommand(() => messengerHub.Publish(new LaunchEvoucherDesignSelectorMessage(
                color => Context.SelectColorAsync(color).FireAndForget(),
                AddToBag,
                false,
                Context)));
        }

        public override bool IsVisible => Context?.IsEvoucher ?? false;

        public string SelectedDesign => Context?.ActiveColor?.Colour;

        public ICommand DesignSelectionCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnContextPropertyChanged(sender, e);
            if (e.PropertyName == nameof(IPdpContext.ActiveColor))
            {
                OnPropertyChanged(nameof(SelectedDesign));
            }
        }
    }
}
