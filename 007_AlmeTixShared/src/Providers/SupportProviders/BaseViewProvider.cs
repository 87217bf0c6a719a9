using System;
using System.Collections.Generic;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Keeps which view type is shown for each view model type. A view model is looked up under
    /// the exact type it was registered with (an interface or a class).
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
            return _viewTypeLookup.ContainsKey(typeof(TViewModel));
        }

        protected Type GetViewTypeForViewModel<TViewModel>()
        {
            return GetViewTypeForViewModel(typeof(TViewModel));
        }

        protected Type GetViewTypeForViewModel(Type viewModelType)
        {
            if (!_viewTypeLookup.TryGetValue(viewModelType, out Type viewType))
            {
                throw new InvalidOperationException($"No ViewModel-View registration exists for ViewModel type '{viewModelType.Name}'.");
            }

            return viewType;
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
