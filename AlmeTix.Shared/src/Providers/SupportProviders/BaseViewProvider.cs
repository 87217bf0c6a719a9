using System;
using System.Collections.Generic;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Keeps which view type is shown for each view model type. A view model type is looked up
    /// under itself first, then under the interfaces it implements, so a view registered for an
    /// interface serves every implementation of it.
    /// </summary>
    public abstract class BaseViewProvider : IViewProvider
    {
        private readonly Dictionary<Type, Type> _viewTypeLookup = new Dictionary<Type, Type>();

        protected BaseViewProvider(IClientSession clientSession, IServiceProvider serviceProvider)
        {
            ClientSession = clientSession;
            ServiceProvider = serviceProvider;
        }

        protected IClientSession ClientSession { get; }

        protected IServiceProvider ServiceProvider { get; }

        /// <summary>
        /// Registering a view model type again replaces its view type.
        /// </summary>
        public void Register(Type viewModelType, Type viewType)
        {
            _viewTypeLookup[viewModelType] = viewType;
        }

        public bool IsRegistered<TViewModel>() where TViewModel : class
        {
            return TryGetViewType(typeof(TViewModel), out _);
        }

        protected Type GetViewTypeForViewModel<TViewModel>()
        {
            return GetViewTypeForViewModel(typeof(TViewModel));
        }

        protected Type GetViewTypeForViewModel(Type viewModelType)
        {
            if (!TryGetViewType(viewModelType, out Type viewType))
            {
                throw new InvalidOperationException($"No ViewModel-View registration exists for ViewModel type '{viewModelType.Name}'.");
            }

            return viewType;
        }

        private bool TryGetViewType(Type viewModelType, out Type viewType)
        {
            if (_viewTypeLookup.TryGetValue(viewModelType, out viewType))
            {
                return true;
            }

            foreach (var interfaceType in viewModelType.GetInterfaces())
            {
                if (_viewTypeLookup.TryGetValue(interfaceType, out viewType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the page when the view type is a Forms ContentPage (its constructor services
        /// come from the service provider) and gives it the view model as binding context.
        /// </summary>
        protected bool TryCreateFormsPage<TViewModel>(Type viewType, TViewModel viewModel, out ContentPage page)
        {
            if (!typeof(ContentPage).IsAssignableFrom(viewType))
            {
                page = null;
                return false;
            }

            page = (ContentPage)ServiceProvider.Construct(viewType);
            page.BindingContext = viewModel;
            return true;
        }

        /// <summary>
        /// Whether toCheck is, or derives from, a closed form of the open generic type, e.g.
        /// BaseTPFragment&lt;&gt; for a fragment of BaseTPFragment&lt;PlpViewModel&gt;.
        /// </summary>
        protected static bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
        {
            while (toCheck != null && toCheck != typeof(object))
            {
                var current = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic == current)
                {
                    return true;
                }

                toCheck = toCheck.BaseType;
            }

            return false;
        }
    }
}
