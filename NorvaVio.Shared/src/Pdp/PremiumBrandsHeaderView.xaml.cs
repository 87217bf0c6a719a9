/*
 * Code-behind for a Xamarin.Forms view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AlmeTix.Shared.Pdp;

namespace NorvaVio.Shared.Pdp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumBrandsHeaderView : ContentView
    {
        public PremiumBrandsHeaderView()
        {
            // Builds the XAML-declared children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
