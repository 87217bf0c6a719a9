/*
 * Code-behind for a XAML item view built on BasePlpItemView.
 */
using AlmeTix.Shared.Plp.ItemView;

namespace NorvaVio.Shared.Plp
{
    public partial class PlpSeoPillItemView : BasePlpItemView
    {
        public PlpSeoPillItemView()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
