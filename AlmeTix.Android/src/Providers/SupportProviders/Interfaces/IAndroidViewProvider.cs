using System;
using Android.Content;
using Android.Views;
using AlmeTix.Android.Views;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Android.Providers.SupportProviders.Interfaces
{
    /// <summary>
    /// Creates the native view or list view holder registered for a view model.
    /// </summary>
    public interface IAndroidViewProvider : IViewProvider
    {
        /// <summary>
        /// Gives a view holder type the layout it inflates.
        /// </summary>
        void Register(Type viewType, int resourceId);

        BaseTPView CreateAndroidView<TViewModel>(Context context, TViewModel viewModel) where TViewModel : class;

        BaseTPView CreateAndroidView<TViewModel>(Context context) where TViewModel : class;

        BaseTPViewHolder CreateAndroidViewHolder<TViewModel>(Context context, ViewGroup parent) where TViewModel : class;
    }
}
