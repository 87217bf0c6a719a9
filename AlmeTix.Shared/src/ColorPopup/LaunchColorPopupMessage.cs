using System;
using System.Collections.Generic;
using AlmeTix.Shared.Pdp;
using TinyMessenger;

namespace AlmeTix.Shared.ColorPopup
{
    /// <summary>
    /// Asks the app to show the "Choose Colour" popup for a product; the colour the shopper
    /// confirms is handed to ColorSelectedAction.
    /// </summary>
    public class LaunchColorPopupMessage : ITinyMessage
    {
        public LaunchColorPopupMessage(object sender, string itemNumber, string title,
            IReadOnlyList<CustomColorItemViewModel> productColors, Action<ColorPopupOption> colorSelectedAction)
        {
            Sender = sender;
            ItemNumber = itemNumber;
            Title = title;
            ProductColors = productColors;
            ColorSelectedAction = colorSelectedAction;
        }

        public object Sender { get; }
        public string ItemNumber { get; }
        public string Title { get; }
        public IReadOnlyList<CustomColorItemViewModel> ProductColors { get; }
        public Action<ColorPopupOption> ColorSelectedAction { get; }
    }
}
