using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The gift card's choices (GiftCardOptionsView): its value among the product's options, the
    /// recipient's address, then the delivery, which can be chosen once the address is in, and
    /// the quantity. The selectors' answers are kept on the page for the add to bag.
    /// </summary>
    public class GiftCardOptionsComponentViewModel : ValueOptionsComponentViewModel
    {
        private readonly ITranslationProvider _translationProvider;

        public GiftCardOptionsComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub,
            ITranslationProvider translationProvider)
            : base(context, loggingProvider)
        {
            _translationProvider = translationProvider;
            TransactionComponentViewModel = new TransactionsComponentViewModel(context, loggingProvider);
            ValueSelectionCommand = new RelayCommand(() => GetValueEvent?.Invoke(this, EventArgs.Empty));
            DetailsSelectionCommand = new RelayCommand(() => messengerHub.Publish(new LaunchGiftCardDetailsSelectorMessage(
                details =>
                {
                    Context.GiftCardRecipientDetails = details;
                    OnPropertyChanged(nameof(AddressLine1));
                    OnPropertyChanged(nameof(IsSelectDeliveryDetailsEnabled));
                },
                AddToBag,
                false,
                Context)));
            DateSelectionCommand = new RelayCommand(() => messengerHub.Publish(new LaunchGiftCardDeliveryDetailsSelectorMessage(
                details =>
                {
                    Context.GiftCardDeliveryDetails = details;
                    OnPropertyChanged(nameof(DeliveryText));
                },
                AddToBag,
                false,
                Context)));
        }

        /// <summary>
        /// Asks the view to open its value picker.
        /// </summary>
        public event EventHandler GetValueEvent;

        public override bool IsVisible => Context?.IsGiftCard ?? false;

        public string AddressLine1 => Context?.GiftCardRecipientDetails?.AddressLine1;

        public bool IsSelectDeliveryDetailsEnabled => Context?.GiftCardRecipientDetails != null;

        public string DeliveryText
        {
            get
            {
                var delivery = Context?.GiftCardDeliveryDetails;
                if (delivery == null)
                {
                    return null;
                }

                return delivery.IsStandardDelivery
                    ? _translationProvider.Translate("Standard Delivery")
                    : delivery.DeliveryDate?.ToString("dd/MM/yyyy");
            }
        }

        public TransactionsComponentViewModel TransactionComponentViewModel { get; }

        public ICommand ValueSelectionCommand { get; }

        public ICommand DetailsSelectionCommand { get; }

        public ICommand DateSelectionCommand { get; }
    }
}
