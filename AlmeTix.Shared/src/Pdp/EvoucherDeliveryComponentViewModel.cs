using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Who the e-voucher goes to: the details selector fills in the recipient, which the page keeps
    /// for the add to bag.
    /// </summary>
    public class EvoucherDeliveryComponentViewModel : BasePdpComponentViewModel
    {
        public EvoucherDeliveryComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            DetailsSelectionCommand = new RelayCommand(() => messengerHub.Publish(new LaunchEvoucherDetailsSelectorMessage(
                details =>
                {
                    Context.EvoucherRecipientDetails = details;
                    OnPropertyChanged(nameof(RecipientName));
                    OnPropertyChanged(nameof(RecipientEmail));
                },
                isSideAddToBagClicked => Context.Bag.AddToBagCommand.Execute(isSideAddToBagClicked ? "true" : null),
                false,
                Context)));
        }

        public override bool IsVisible => Context?.IsEvoucher ?? false;

        public string RecipientName => Context?.EvoucherRecipientDetails?.RecipientName;

        public string RecipientEmail => Context?.EvoucherRecipientDetails?.RecipientEmail;

        public ICommand DetailsSelectionCommand { get; }
    }
}
