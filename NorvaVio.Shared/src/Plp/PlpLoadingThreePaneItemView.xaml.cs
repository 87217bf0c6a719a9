/*
 * Item view subclassing BasePlpItemView; its whole layout comes from the paired XAML markup, with
 * no added logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Plp.ItemView;
using AlmeTix.Shared.Plp.Item;

namespace NorvaVio.Shared.Plp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlpLoadingThreePaneItemView : BasePlpItemView
    {
        public PlpLoadingThreePaneItemView()
        {
            // Builds the XAML-declared element tree, which the XamlCompilation attribute has
            // compiled at build time.
            InitializeComponent();
        }
    }
}
