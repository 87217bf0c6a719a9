/*
 * Hosts the brands directory view model: on appearing it caches the binding context as that view
 * model, or restores the cached one if the context was cleared, and on disappearing it notifies
 * the cached view model.
 */
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pages.BrandsDirectory;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BrandsDirectoryPage : ContentPage
{
    private BrandsDirectoryViewModel? _viewModel;

    public BrandsDirectoryPage()
    {
        InitializeComponent();

        On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
    }

    protected override void OnDisappearing()
    {
        _viewModel?.OnDisappearing();

        base.OnDisappearing();
    }

    protected override void OnAppearing()
    {
        if (BindingContext is null)
        {
            BindingContext = _viewModel;
        }
        else
        {
            // The cast throws if the binding context is some other type.
            _viewModel = (BrandsDirectoryViewModel)BindingContext;
        }
        base.OnAppearing();
    }
}
