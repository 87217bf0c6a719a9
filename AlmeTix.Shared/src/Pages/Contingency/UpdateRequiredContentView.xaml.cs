/*
 * A content view whose layout is loaded from its XAML by InitializeComponent when it is
 * constructed.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Pages.Contingency
{
    public partial class UpdateRequiredContentView : ContentView
    {
        public UpdateRequiredContentView(IFormsImageProvider imageProvider)
        {
            InitializeComponent();
        }
    }
}
