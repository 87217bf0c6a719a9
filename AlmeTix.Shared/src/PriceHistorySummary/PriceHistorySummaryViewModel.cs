/*
 * View model bound to the summary content. It holds the displayed price-history lines and the
 * close command supplied by the container view.
 */
using System.Collections.Generic;
using System.Windows.Input;
using AlmeTix.Shared.ObjectModel;

namespace AlmeTix.Shared.PriceHistorySummary
{
    public class PriceHistorySummaryViewModel : ObservableObject
    {
        private System.Collections.Generic.IReadOnlyList<PriceHistorySummaryLineItem> _priceHistoryItems;
        public System.Collections.Generic.IReadOnlyList<PriceHistorySummaryLineItem> PriceHistoryItems
        {
            get => _priceHistoryItems;
            set => SetProperty(ref _priceHistoryItems, value);
        }

        /// <summary>
        /// Set once by the container view when it is constructed.
        /// </summary>
        public ICommand CloseCommand { get; set; }
    }
}
