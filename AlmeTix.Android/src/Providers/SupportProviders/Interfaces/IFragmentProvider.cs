using Android.Content;
using AndroidX.Fragment.App;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Android.Providers.SupportProviders.Interfaces
{
    /// <summary>
    /// Creates the fragment registered for a view model: a native fragment, or a Forms page
    /// wrapped in one.
    /// </summary>
    public interface IFragmentProvider : IViewProvider
    {
        bool TryCreateFragment<TViewModel>(Context context, out Fragment fragment) where TViewModel : class;

        Fragment CreateFragment<TViewModel>(Context context) where TViewModel : class;

        Fragment CreateFragment<TViewModel>(TViewModel viewModel, Context context) where TViewModel : class;

        void CleanUpFormsPageFragment(Fragment fragment);
    }
}
