/*
 * Code-behind for the three-pane loading placeholder view.
 */
using AlmeTix.Shared.Plp.ItemView;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Plp
{
    public partial class DefaultThreePanePlpItemView : BasePlpItemView
    {
        public DefaultThreePanePlpItemView()
        {
            InitializeComponent();
        }
    }
}
