/*
 * Code-behind for a XAML component view whose constructor only loads its markup-defined layout.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AlmeTix.Shared.Core;
using AlmeTix.Shared.Forms.MarkupExtensions;

namespace AlmeTix.Shared.Pdp
{
    public partial class PriceHistoryView : BaseAbsoluteLayoutComponentView
    {
        public PriceHistoryView()
        {
            // Elements named in the XAML stay null until this runs.
            InitializeComponent();
        }
    }
}
