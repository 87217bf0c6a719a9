using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AlmeTix.Shared.Config;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Forms;
using AlmeTix.Shared.Forms.MarkupExtensions;
using AlmeTix.Shared.Forms.ValueConverters;
using AlmeTix.Shared.ViewModel;

namespace AlmeTix.Shared.Pdp
{
    public partial class PriceHistoryView : BaseAbsoluteLayoutComponentView
    {
        /// <summary>
        /// Centring and the fixed 250x250 size apply only inside an AbsoluteLayout parent.
        /// </summary>
        public PriceHistoryView()
        {
            // Bindings expect a PriceHistoryComponentViewModel context.
            InitializeComponent();
        }
    }
}
