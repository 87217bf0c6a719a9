/*
 * Backs a Xamarin.Forms view whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Pdp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SizeView : ContentView
    {
        public SizeView()
        {
            // Builds the XAML-declared elements, which must run before any of them is used.
            InitializeComponent();
        }
    }
}
