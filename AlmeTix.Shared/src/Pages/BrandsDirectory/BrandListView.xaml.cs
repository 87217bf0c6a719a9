/*
 * Code-behind for a content view whose layout is declared in compiled XAML; constructing it only
 * loads that markup.
 */
using AlmeTix.Shared.Models.AZBrands;
using AlmeTix.Shared.Models.BrandsDirectory;
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pages.BrandsDirectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class BrandListView : ContentView
    {
        public BrandListView()
        {
            // Builds the elements declared in XAML; named elements stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
