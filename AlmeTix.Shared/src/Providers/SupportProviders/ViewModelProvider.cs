using System;
using System.Collections.Generic;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Builds view models for the view providers. A view model asked for by an interface is built
    /// as the class registered for it; any other type is built as itself. Constructor services
    /// come from the service provider.
    /// </summary>
    public class ViewModelProvider : IViewModelProvider
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly Dictionary<Type, Type> _viewModelTypes = new Dictionary<Type, Type>();

        public ViewModelProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void Register<TViewModelInterface, TViewModel>() where TViewModel : class, TViewModelInterface
        {
            _viewModelTypes[typeof(TViewModelInterface)] = typeof(TViewModel);
        }

        public TViewModel CreateViewModel<TViewModel>() where TViewModel : class
        {
            return CreateViewModel<TViewModel>(Array.Empty<object>());
        }

        public TViewModel CreateViewModel<TViewModel>(params object[] parameters) where TViewModel : class
        {
            var viewModelType = _viewModelTypes.TryGetValue(typeof(TViewModel), out var registeredType) ? registeredType : typeof(TViewModel);
            return (TViewModel)_serviceProvider.Construct(viewModelType, parameters);
        }
    }
}
