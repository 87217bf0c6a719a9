/*
 * Builds native Android views and view holders for view models. The view type comes from the base
 * class's view-model-to-view mapping and is constructed through the service provider with the
 * Android context. Views then get the view model attached and are initialized. View holders need a
 * layout resource id registered beforehand through Register.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.Views;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms.Internals;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class AndroidViewProvider : BaseViewProvider, IAndroidViewProvider
    {
        private readonly IViewModelProvider _viewModelProvider;

        /// <summary>
        /// Maps a view type to its layout resource id. Register fills it and only
        /// CreateAndroidViewHolder reads it.
        /// </summary>
        private readonly Dictionary<Type, int> _viewResourceIdLookup = new Dictionary<Type, int>();

        public AndroidViewProvider(
            IViewModelProvider viewModelProvider,
            IServiceProvider serviceProvider, 
            IClientSession clientSession) : base(clientSession, serviceProvider)
        {
            _viewModelProvider = viewModelProvider;
        }

        public void Register(Type viewType, int resourceId)
        {
            // Registering the same view type again replaces its earlier resource id instead of
            // throwing.
            _viewResourceIdLookup[viewType] = resourceId;
        }

        public BaseTPView CreateAndroidView<TViewModel>(Context context, TViewModel viewModel) where TViewModel : class
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            var viewType = base.GetViewTypeForViewModel<TViewModel>();

            // Construct receives the context as a constructor argument. The result must be a
            // BaseTPView, otherwise NotSupportedException is thrown.
            if (this.ServiceProvider.Construct(viewType, context) is BaseTPView view)
            {
                // The view model is attached before Initialize, so Initialize runs with it already
                // in place.
                view.AttachViewModelObject(viewModel);
                view.Initialize();

                return view;
            }

            throw new NotSupportedException("View must be BaseTPView");
        }

        public BaseTPView CreateAndroidView<TViewModel>(Context context) where TViewModel : class
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // The view model comes from the view model provider, then the other overload resolves
            // and initializes the view.
            var viewModel = _viewModelProvider.CreateViewModel<TViewModel>();
            return CreateAndroidView(context, viewModel);
        }

        public BaseTPViewHolder CreateAndroidViewHolder<TViewModel>(Context context, ViewGroup parent) where TViewModel : class
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            var viewType = GetViewTypeForViewModel(typeof(TViewModel));
            // Without an earlier Register call for the resolved view type, this throws
            // InvalidOperationException naming the type.
            if (!_viewResourceIdLookup.TryGetValue(viewType, out int resourceId))
            {
                throw new InvalidOperationException($"No ResourceId-View registration exists for View type '{viewType.Name}'.");
            }

            if (this.ServiceProvider.Construct(viewType, context, resourceId, parent) is BaseTPViewHolder viewHolder)
            {
                return viewHolder;
            }

            throw new NotSupportedException("viewHolder must be BaseTPViewHolder");
        }
    }
}
