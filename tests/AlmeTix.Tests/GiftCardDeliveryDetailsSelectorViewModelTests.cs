using System;
using System.Collections.Generic;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using Xunit;
using static AlmeTix.Tests.CollectInStoreViewModelTests;

namespace AlmeTix.Tests
{
    public class GiftCardDeliveryDetailsSelectorViewModelTests
    {
        [Fact]
        public void ConfirmingANominatedDayHandsTheChosenDateToTheListenerAndCloses()
        {
            var calls = new List<string>();
            GiftCardDeliveryDetails confirmed = null;
            var listener = Fake<IGiftCardDeliveryDetailsSelectorListener>((name, args) =>
            {
                calls.Add(name);
                confirmed ??= args.Length > 0 ? args[0] as GiftCardDeliveryDetails : null;
                return null;
            });
            var viewModel = new GiftCardDeliveryDetailsSelectorViewModel(Fake<IAppValueProvider>()) { GiftCardDeliveryDetailsSelectorListener = listener };
            var today = DateTime.Today;
            var options = new GiftCardDeliveryOptions
            {
                StandardDeliveryText = "Standard delivery",
                NominatedDayDeliveryText = "Choose a day",
                NominatedDeliveryDates = new List<DateTime> { today.AddDays(-1), today.AddDays(3), today.AddDays(2), today.AddDays(5) },
                SignatureRequiredFromPrice = 100,
            };

            viewModel.LoadDetails(null, 150, options, new List<DateTime> { today.AddDays(3) });

            Assert.Equal(new[] { today.AddDays(2), today.AddDays(5) }, viewModel.AvailableDeliveryDates);
            Assert.True(viewModel.IsSignatureRequiredForDelivery);
            Assert.True(viewModel.IsStandardDeliverySelected);

            viewModel.ToggleDeliveryOptionCommand.Execute(null);
            Assert.False(viewModel.ConfirmButtonEnabled);
            viewModel.DeliveryDate = today.AddDays(5);
            viewModel.ConfirmCommand.Execute(null);

            Assert.Equal(new[] { "ConfirmDetails", "ClosePopup" }, calls);
            Assert.False(confirmed.IsStandardDelivery);
            Assert.Equal(today.AddDays(5), confirmed.DeliveryDate);
        }
    }
}
