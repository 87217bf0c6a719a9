/*
 * Creates AndroidX fragments for view models and supports two kinds of view. Xamarin.Forms
 * ContentPages are wrapped in a support fragment, and BaseTPFragment subclasses are constructed
 * through the service provider. Wrapped Forms pages are recorded as weak fragment/page pairs so
 * CleanUpFormsPageFragment can later detach the page that belongs to a fragment being torn down.
 * The public overloads create or accept a view model, resolve the view type and all lead into one
 * private CreateFragment.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using AndroidX.Fragment.App;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.Views;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class FragmentProvider : BaseViewProvider, IFragmentProvider
    {
        private readonly IViewModelProvider _viewModelProvider;

        /// <summary>
        /// Weak references keep this list from holding fragments or pages alive; dead pairs are
        /// pruned during cleanup.
        /// </summary>
        private readonly List<(WeakReference fragment, WeakReference contentPage)> _formsPages = new List<(WeakReference fragment, WeakReference contentPage)>();

        public FragmentProvider(
            IViewModelProvider viewModelProvider,
            IClientSession clientSession,
            IServiceProvider serviceProvider)
            : base(
                clientSession,
                serviceProvider
            )
        {
            _viewModelProvider = viewModelProvider;
        }

        public bool TryCreateFragment<TViewModel>(Context context, out Fragment fragment) where TViewModel : class
        {
            // Any failure becomes false with a null fragment. This includes a null context, an
            // unsupported view type or a view model that cannot be created.
            try
            {
                var viewModel = _viewModelProvider.CreateViewModel<TViewModel>();
                fragment = CreateFragment(viewModel, context);
                return true;
            }
            catch (Exception)
            {
                fragment = null;
                return false;
            }
        }

        public Fragment CreateFragment<TViewModel>(Context context) where TViewModel : class
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            var viewModel = _viewModelProvider.CreateViewModel<TViewModel>();
            return CreateFragment(viewModel, context);
        }

        public Fragment CreateFragment<TViewModel>(TViewModel viewModel, Context context) where TViewModel : class
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            var viewType = GetViewTypeForViewModel<TViewModel>();
            return CreateFragment(viewType, viewModel, context);
        }

        private Fragment CreateFragment<TViewModel>(Type viewType, TViewModel viewModel, Context context)
        {
            if (viewType == null)
            {
                throw new ArgumentNullException(nameof(viewType));
            }
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Forms pages are checked first, so a view type that is a Forms page never reaches the
            // BaseTPFragment branch.
            if (TryCreateFormsPage<TViewModel>(viewType, viewModel, out ContentPage page))
            {
                // Forms page are special wrapped in a native fragment

                // https://github.com/xamarin/Xamarin.Forms/blob/795bbc68c8352433af0f2e474666befbd6e05444/Xamarin.Forms.Platform.Android/FormsFragment.cs#L89
                Fragment fragment = page.CreateSupportFragment(context);

                // The pair is recorded so cleanup can find this page from its fragment.
                _formsPages.Add((new WeakReference(fragment), new WeakReference(page)));

                return fragment;
            }

            if (IsSubclassOfRawGeneric(typeof(BaseTPFragment<>), viewType))
            {
                object instance = ServiceProvider.Construct(viewType);
                
                var fragment = (BaseTPFragment)instance;
                // The view model is attached right after construction, before the fragment is
                // returned to the caller.
                fragment.AttachViewModelObject(viewModel);

                return fragment;
            }

            // Reached when the view type is neither a Forms page nor a BaseTPFragment.
            throw new InvalidOperationException($"View type of '{viewType}' must inherit from BaseView or Xamarin Forms Page.");
        }

        public void CleanUpFormsPageFragment(Fragment fragment)
        {
            // Dead pairs are dropped first, so the search below sees only live entries.
            _formsPages.RemoveAll(x => !x.fragment.IsAlive || !x.contentPage.IsAlive);
            // When no pair matches, Find returns the default tuple, whose contentPage is null;
            // hence the null check. A matched pair stays in the list until one of its references
            // dies.
            WeakReference reference = _formsPages.Find(x => x.fragment.Target == fragment).contentPage;
            if (reference != null)
            {
                if (reference.Target is ContentPage page)
                {
                    // Clearing Parent and BindingContext detaches the page from its Forms parent
                    // and from its view model.
                    page.Parent = null;
                    page.BindingContext = null;
                }
            }
        }
    }
}
