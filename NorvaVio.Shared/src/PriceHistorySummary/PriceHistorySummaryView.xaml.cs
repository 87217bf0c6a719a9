/*
 * Xamarin.Forms content view whose layout comes entirely from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.PriceHistorySummary;

namespace NorvaVio.Shared.PriceHistorySummary
{
    public partial class PriceHistorySummaryView : ContentView
    {
        public PriceHistorySummaryView()
        {
            // Builds the XAML-declared elements; required before any of them exist.
            InitializeComponent();
        }
    }
}
