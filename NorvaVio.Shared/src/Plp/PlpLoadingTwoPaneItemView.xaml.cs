/*
 * Item view subclassing BasePlpItemView, with its layout defined only by the paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Plp.ItemView;
using AlmeTix.Shared.Plp.Item;

namespace NorvaVio.Shared.Plp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlpLoadingTwoPaneItemView : BasePlpItemView
    {
        public PlpLoadingTwoPaneItemView()
        {
            // Creates the XAML-declared elements, which are compiled at build time because of the
            // XamlCompilation attribute.
            InitializeComponent();
        }
    }
}
