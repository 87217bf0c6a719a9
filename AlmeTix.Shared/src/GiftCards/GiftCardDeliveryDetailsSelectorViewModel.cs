using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;

namespace AlmeTix.Shared.GiftCards
{
    /// <summary>
    /// The gift card delivery pop-up: standard delivery, or delivery on a nominated date (the
    /// style's dates, from today on, less its excluded dates). Confirming hands the choice to the
    /// listener, then adds to the bag or closes, as the app's add-to-bag-on-selection setting says.
    /// </summary>
    public class GiftCardDeliveryDetailsSelectorViewModel : BaseViewModel, IHasTitle
    {
        private readonly IAppValueProvider _valueProvider;
        private bool _isStandardDeliverySelected;
        private DateTime? _deliveryDate;
        private Thickness _safeAreaPadding;

        public GiftCardDeliveryDetailsSelectorViewModel(IAppValueProvider valueProvider)
        {
            _valueProvider = valueProvider;
            ConfirmCommand = new RelayCommand(Confirm);
            ClosePopupCommand = new RelayCommand(() => GiftCardDeliveryDetailsSelectorListener?.ClosePopup());
            ToggleDeliveryOptionCommand = new RelayCommand(ToggleDeliveryOption);
        }

        public event EventHandler GetDeliveryDateEvent;

        public IGiftCardDeliveryDetailsSelectorListener GiftCardDeliveryDetailsSelectorListener { get; set; }
        public bool IsSideAddToBagClicked { get; set; }
        public string Title => string.Empty;

        public bool IsStandardDeliveryAvailable { get; private set; }
        public bool IsSignatureRequiredForDelivery { get; private set; }
        public string StandardDeliveryText { get; private set; }
        public string CustomDeliveryText { get; private set; }
        public IList<DateTime> AvailableDeliveryDates { get; private set; } = new List<DateTime>();

        public bool IsStandardDeliverySelected
        {
            get => _isStandardDeliverySelected;
            set
            {
                if (SetProperty(ref _isStandardDeliverySelected, value))
                {
                    OnPropertyChanged(nameof(IsNominatedDayDeliverySelected));
                    OnPropertyChanged(nameof(ConfirmButtonEnabled));
                }
            }
        }

        public bool IsNominatedDayDeliverySelected => !IsStandardDeliverySelected;

        public DateTime? DeliveryDate
        {
            get => _deliveryDate;
            set
            {
                if (SetProperty(ref _deliveryDate, value))
                {
                    OnPropertyChanged(nameof(DeliveryDateOrdinal));
                    OnPropertyChanged(nameof(ConfirmButtonEnabled));
                }
            }
        }

        /// <summary>
        /// The chosen date as "Friday 13th December".
        /// </summary>
        public string DeliveryDateOrdinal
        {
            get
            {
                if (!(DeliveryDate is { } date))
                {
                    return string.Empty;
                }

                var suffix = (date.Day % 100) is 11 or 12 or 13 ? "th" : (date.Day % 10) switch
                {
                    1 => "st",
                    2 => "nd",
                    3 => "rd",
                    _ => "th"
                };
                return $"{date:dddd} {date.Day}{suffix} {date:MMMM}";
            }
        }

        public bool ConfirmButtonEnabled => IsStandardDeliverySelected || DeliveryDate.HasValue;

        public Thickness SafeAreaPadding
        {
            get => _safeAreaPadding;
            set => SetProperty(ref _safeAreaPadding, value);
        }

        public ICommand ConfirmCommand { get; }
        public ICommand ClosePopupCommand { get; }
        public ICommand ToggleDeliveryOptionCommand { get; }

        /// <summary>
        /// Shows the style's options for a card of the given value, starting from the details
        /// chosen before (a date no longer available is dropped).
        /// </summary>
        public void LoadDetails(GiftCardDeliveryDetails deliveryDetails, double price, GiftCardDeliveryOptions deliveryOptions, IList<DateTime> excludedDeliveryDates)
        {
            var excluded = (excludedDeliveryDates ?? new List<DateTime>()).Select(x => x.Date).ToList();
            AvailableDeliveryDates = (deliveryOptions.NominatedDeliveryDates ?? new List<DateTime>())
                .Select(x => x.Date)
                .Where(x => x >= DateTime.Today && !excluded.Contains(x))
                .Distinct()
                .OrderBy(x => x)
                .ToList();
            StandardDeliveryText = deliveryOptions.StandardDeliveryText;
            CustomDeliveryText = deliveryOptions.NominatedDayDeliveryText;
            IsStandardDeliveryAvailable = !string.IsNullOrEmpty(StandardDeliveryText);
            IsSignatureRequiredForDelivery = deliveryOptions.SignatureRequiredFromPrice is { } signatureFrom && price >= signatureFrom;
            IsStandardDeliverySelected = IsStandardDeliveryAvailable && (deliveryDetails?.IsStandardDelivery ?? true);
            DeliveryDate = deliveryDetails?.DeliveryDate is { } date && AvailableDeliveryDates.Contains(date.Date) ? date.Date : (DateTime?)null;
            RaiseAllPropertiesChanged();
        }

        private void ToggleDeliveryOption()
        {
            if (!IsStandardDeliveryAvailable)
            {
                return;
            }

            IsStandardDeliverySelected = !IsStandardDeliverySelected;
            if (IsNominatedDayDeliverySelected && !DeliveryDate.HasValue && AvailableDeliveryDates.Count > 0)
            {
                GetDeliveryDateEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Confirm()
        {
            if (!ConfirmButtonEnabled)
            {
                return;
            }

            GiftCardDeliveryDetailsSelectorListener?.ConfirmDetails(new GiftCardDeliveryDetails
            {
                IsStandardDelivery = IsStandardDeliverySelected,
                DeliveryDate = IsStandardDeliverySelected ? null : DeliveryDate,
            });

            if (_valueProvider.EvoucherAddToBagOnOptionSelections)
            {
                GiftCardDeliveryDetailsSelectorListener?.AddToBag(IsSideAddToBagClicked);
            }
            else
            {
                GiftCardDeliveryDetailsSelectorListener?.ClosePopup();
            }
        }
    }
}
