/*
 * Gives a Xamarin.Forms page a typed view of its binding context: AttachViewModel sets
 * BindingContext, and ViewModel casts it back.
 */
using Xamarin.Forms;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.Pages
{
    public class BaseContentPage<TViewModel> : ContentPage where TViewModel : IBaseViewModel
    {
        public TViewModel ViewModel => (TViewModel)BindingContext;
        
        public void AttachViewModel(TViewModel viewModel)
        {
            BindingContext = viewModel;
        }
    }
}
