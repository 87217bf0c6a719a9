/*
 * Sets up the wish list page by loading its compiled XAML, setting its navigation back-button
 * title, and binding it to a view model built through the shared dependency container.
 */
using AlmeTix.Shared.AddToBagNotification;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Forms;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.SaleEvent.WishList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WishListPage : ContentPage
    {
        private WishListViewModel ViewModel { get; }

        public WishListPage()
        {
            InitializeComponent();

            NavigationPage.SetBackButtonTitle(this, string.Empty);
            ViewModel = Ioc.Default.Construct<WishListViewModel>();
            // Bindings declared in the XAML resolve against this view model only once it becomes
            // the binding context.
            BindingContext = ViewModel;
        }
    }
}
