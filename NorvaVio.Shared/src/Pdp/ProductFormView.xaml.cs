/*
 * Xamarin.Forms content view; its constructor only builds the layout its partial class generates.
 */
using AlmeTix.Shared.Pdp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Pdp
{
    public partial class ProductFormView : ContentView
    {
        public ProductFormView()
        {
            InitializeComponent();
        }
    }
}
