/*
 * Declares a registry that pairs view-model types with view types and checks whether one is
 * registered.
 */
using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers.SupportProviders.Interfaces
{
    public interface IViewProvider
    {
        void Register(Type viewModelType, Type ViewType);

        bool IsRegistered<TViewModel>() where TViewModel : class;
    }
}
