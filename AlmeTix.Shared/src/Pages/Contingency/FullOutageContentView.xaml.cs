/*
 * Loads the compiled XAML layout that the contingency page shows for full-outage and
 * forced-contingency states.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pages.Contingency
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullOutageContentView : ContentView
    {
        public FullOutageContentView()
        {
            InitializeComponent();
        }
    }
}
