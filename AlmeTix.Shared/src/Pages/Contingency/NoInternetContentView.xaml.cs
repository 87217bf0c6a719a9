/*
 * Loads the compiled XAML layout that the contingency page shows when the state is NoInternet.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pages.Contingency
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetContentView : ContentView
    {
        public NoInternetContentView()
        {
            InitializeComponent();
        }
    }
}
