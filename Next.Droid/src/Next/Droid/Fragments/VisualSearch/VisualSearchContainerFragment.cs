/*
 * Shows the Forms visual search selection page inside a native fragment. OnCreateView sets a
 * translated title and builds the child fragment through the fragment provider, and OnViewCreated
 * adds it to forms_container. OnDestroyView removes the child fragment and hands it back to the
 * provider for cleanup. OnStart applies the toolbar setup, and primary navigation is always
 * hidden.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Navigation;
using AndroidX.Navigation.Fragment;
using Next.Droid.Platform.Controls;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.VisualSearch;

namespace Next.Droid.Fragments.VisualSearch
{
    public class VisualSearchContainerFragment : BaseFragment
    {
        private readonly IAnalyticsService _analyticsService;
        private readonly ITranslationProvider _translationProvider;
        private readonly IFragmentProvider _fragmentProvider;
        private readonly VisualSearchSelectionViewModel _viewModel;

        /// <summary>
        /// A new child fragment is built on each view creation and is cleared in OnDestroyView.
        /// </summary>
        private Fragment _formsFragment;

        private FrameLayout _formsContainer;

        protected override int LayoutResource => Resource.Layout.fragment_visual_search_container;

        public override bool HidePrimaryNavigation => true;

        public VisualSearchContainerFragment(IAnalyticsService analyticsService,
            ITranslationProvider translationProvider,
            VisualSearchSelectionViewModel viewModel,
            IFragmentProvider fragmentProvider)
        {
            _analyticsService = analyticsService;
            _translationProvider = translationProvider;
            _viewModel = viewModel;
            _fragmentProvider = fragmentProvider;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The title is set here so that OnStart, which runs later, can put it on the toolbar.
            Title = _translationProvider.Translate("Visual Search");

            _formsFragment = _fragmentProvider.CreateFragment(_viewModel, Context);

            _formsContainer = view.FindViewById<FrameLayout>(Resource.Id.forms_container);

            return view;
        }

        public override void OnDestroyView()
        {
            // Removal is committed before the provider cleans up the fragment, and both fields are
            // nulled afterwards.
            if (_formsFragment != null)
            {
                var transaction = ChildFragmentManager.BeginTransaction();
                transaction.Remove(_formsFragment);
                transaction.CommitAllowingStateLoss();
                _fragmentProvider.CleanUpFormsPageFragment(_formsFragment);
            }

            _formsContainer?.RemoveAllViews();
            _formsContainer = null;
            _formsFragment = null;
            base.OnDestroyView();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            AddFormsFragment();
        }

        public override void OnStart()
        {
            base.OnStart();
            // Every call is null-conditional, so nothing is applied when no toolbar controller is
            // present; OnStart sets the title, hides order tracking and the cog, shows the home
            // button and turns off centred title text.
            ToolbarController?.SetToolbarTitle(Title, true);
            ToolbarController?.UpdateOrderTrackingVisibility(false);
            ToolbarController?.UpdateCogVisibility(false);
            ToolbarController?.UpdateDisplayHomeVisibility(true);
            ToolbarController?.CenterToolbarTitleText(false);
        }

        private void AddFormsFragment()
        {
            // Without a forms_container view, the child fragment is never attached.
            if (_formsContainer == null)
                return;

            var transaction = ChildFragmentManager.BeginTransaction();
            // The child fragment uses the same tag, "FormsProductPage", as FormsContainerFragment.
            transaction.Add(_formsContainer.Id, _formsFragment, "FormsProductPage");
            transaction.CommitAllowingStateLoss();
        }
    }
}
