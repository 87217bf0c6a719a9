using AlmeTix.Shared.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.Evouchers
{
    /// <summary>
    /// Backs the e-voucher recipient form: sender and recipient names, the recipient's email, a
    /// message (typed, or one of the predefined ones) and the day to send it. Confirming hands the
    /// details to EvoucherDetailsSelectorListener.
    /// </summary>
    public class EvoucherDetailsSelectorViewModel : BaseViewModel, IHasTitle
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly IAppValueProvider _valueProvider;
        private readonly IStringProvider _stringProvider;
        private readonly RelayCommand _confirmCommand;
        private IReadOnlyDictionary<string, string> _predefinedMessages = new Dictionary<string, string>();
        private string _senderName;
        private string _recipientName;
        private string _recipientEmail;
        private string _message;
        private string _selectedPredefinedMessage;
        private DateTime? _deliveryDate;

        public EvoucherDetailsSelectorViewModel(IAppValueProvider valueProvider, IStringProvider stringProvider)
        {
            _valueProvider = valueProvider;
            _stringProvider = stringProvider;
            _confirmCommand = new RelayCommand(ConfirmSelection, () => ConfirmButtonEnabled);
            ClosePopupCommand = new RelayCommand(() => EvoucherDetailsSelectorListener?.ClosePopup());
        }

        public string Title => string.Empty;

        public bool IsSideAddToBagClicked { get; set; }

        public IEvoucherDetailsSelectorListener EvoucherDetailsSelectorListener { get; set; }

        public string SenderName
        {
            get => _senderName;
            set => SetField(ref _senderName, value);
        }

        public string RecipientName
        {
            get => _recipientName;
            set => SetField(ref _recipientName, value);
        }

        public string RecipientEmail
        {
            get => _recipientEmail;
            set
            {
                SetField(ref _recipientEmail, value);
                OnPropertyChanged(nameof(RecipientEmailValid));
            }
        }

        /// <summary>
        /// An empty email shows no error yet; one without a name, '@' and a domain does.
        /// </summary>
        public bool RecipientEmailValid => string.IsNullOrEmpty(RecipientEmail) || EmailPattern.IsMatch(RecipientEmail);

        public string RecipientEmailPlaceholderText => _stringProvider.EvoucherRecipientEmailPlaceholderText;

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        /// <summary>
        /// The short descriptions of the predefined messages, for the picker.
        /// </summary>
        public IReadOnlyList<string> PredefinedMessageNames => _predefinedMessages.Keys.ToList();

        public bool HasPredefinedMessages => _predefinedMessages.Count > 0;

        /// <summary>
        /// Picking a predefined message puts its full text into Message.
        /// </summary>
        public string SelectedPredefinedMessage
        {
            get => _selectedPredefinedMessage;
            set
            {
                if (SetProperty(ref _selectedPredefinedMessage, value) && value != null && _predefinedMessages.TryGetValue(value, out var message))
                {
                    Message = message;
                }
            }
        }

        public DateTime? DeliveryDate
        {
            get => _deliveryDate;
            set
            {
                SetProperty(ref _deliveryDate, value);
                OnPropertyChanged(nameof(DeliveryDateText));
            }
        }

        public string DeliveryDateText => DeliveryDate?.ToString("dd/MM/yyyy") ?? string.Empty;

        public bool ConfirmButtonEnabled => !string.IsNullOrWhiteSpace(SenderName) && !string.IsNullOrWhiteSpace(RecipientName)
                                            && !string.IsNullOrEmpty(RecipientEmail) && RecipientEmailValid;

        public ICommand ConfirmCommand => _confirmCommand;

        public ICommand ClosePopupCommand { get; }

        public void LoadDetails(EvoucherRecipientDetails recipientDetails, Dictionary<string, string> predefinedMessages)
        {
            _predefinedMessages = predefinedMessages ?? new Dictionary<string, string>();
            OnPropertyChanged(nameof(PredefinedMessageNames));
            OnPropertyChanged(nameof(HasPredefinedMessages));
            SenderName = recipientDetails?.SenderName;
            RecipientName = recipientDetails?.RecipientName;
            RecipientEmail = recipientDetails?.RecipientEmail;
            Message = recipientDetails?.Message;
            DeliveryDate = recipientDetails?.DeliveryDate;
        }

        /// <summary>
        /// Stores a field that Confirm depends on and lets the confirm button follow.
        /// </summary>
        private void SetField(ref string field, string value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (SetProperty(ref field, value, propertyName))
            {
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
                _confirmCommand.NotifyCanExecuteChanged();
            }
        }

        private void ConfirmSelection()
        {
            EvoucherDetailsSelectorListener?.ConfirmDetails(new EvoucherRecipientDetails
            {
                SenderName = SenderName,
                RecipientName = RecipientName,
                RecipientEmail = RecipientEmail,
                Message = Message,
                DeliveryDate = DeliveryDate
            });

            // As with the design selector, the confirm button adds to the bag when the app is set
            // to add on option selections; otherwise it just closes.
            if (_valueProvider.EvoucherAddToBagOnOptionSelections)
            {
                EvoucherDetailsSelectorListener?.AddToBag(IsSideAddToBagClicked);
            }
            else
            {
                EvoucherDetailsSelectorListener?.ClosePopup();
            }
        }
    }
}
