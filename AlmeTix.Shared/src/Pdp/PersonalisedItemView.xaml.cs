/*
 * A reusable Xamarin.Forms view whose content is defined in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pdp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalisedItemView : ContentView
    {
        public PersonalisedItemView()
        {
            InitializeComponent();
        }
    }
}
