/*
 * Manages the product list area of a search results screen. It finds the results frame, then
 * either reuses a fragment already attached there or creates one from the parent's product list
 * view model and adds it. OnCreateView must run before SetVisibility, since it sets the frame that
 * SetVisibility changes. The recycler view accessors handle a missing recycler view by returning
 * false or null.
 */
using System;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.SearchResults
{

    public class PlpViewManagerV2
    {
        private RecyclerView _searchResultsRecyclerView;
        private Fragment _searchResultsFragment;
        private FrameLayout _frameLayout;
        private readonly IFeatureService _featureService;
        private readonly IFragmentProvider _fragmentProvider;

        public bool UseClassicPlp { get; private set; }

        public RecyclerView SearchResultsRecyclerView => _searchResultsRecyclerView;

        public PlpViewManagerV2(
            AlmeTix.Shared.Services.Interfaces.IFeatureService featureService,
            AlmeTix.Android.Providers.SupportProviders.Interfaces.IFragmentProvider fragmentProvider)
        {
            _featureService = featureService;
            _fragmentProvider = fragmentProvider;
        }

        internal void OnCreateView(View view, SearchResultsBaseFragmentV2 parentFragment)
        {
            _frameLayout = view.FindViewById<FrameLayout>(Resource.Id.frameLyt_search_results_fragment);

            // Reusing a fragment already in the frame, such as one restored after recreation,
            // avoids adding a duplicate; the early return skips creating a new one.
            var existingFragment = parentFragment.ChildFragmentManager.FindFragmentById(Resource.Id.frameLyt_search_results_fragment);
            if (existingFragment != null)
            {
                _searchResultsFragment = existingFragment;
                return;
            }

            // The provider builds the fragment from the parent's ProductListViewModel, typed as
            // IPlpViewModel.
            _searchResultsFragment = _fragmentProvider.CreateFragment<IPlpViewModel>(parentFragment.ViewModel.ProductListViewModel, parentFragment.Context);

            parentFragment.ChildFragmentManager.BeginTransaction()
                .Add(
                    Resource.Id.frameLyt_search_results_fragment,
                    _searchResultsFragment)
                .Commit();
        }

        private static bool IsSofaKeyword(SearchResultsBaseFragmentV2 parentFragment)
        {
            // Returns true when the initial keyword contains sofa in any case, for example Sofas.
            // A null or empty keyword, or a null parent or view model, gives false.
            return !string.IsNullOrEmpty(parentFragment?.ViewModel?.InitialKeyword) && parentFragment.ViewModel.InitialKeyword.Contains("sofa", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsCustomSofa(SearchResultsBaseFragmentV2 parentFragment)
        {
            // Same check as above, but matches sofa-collection anywhere in the initial API URL.
            return !string.IsNullOrEmpty(parentFragment?.ViewModel?.InitialApiUrl)
                   && parentFragment.ViewModel.InitialApiUrl.Contains("sofa-collection", StringComparison.OrdinalIgnoreCase);
        }

        internal void SetVisibility(ViewStates viewState)
        {
            _frameLayout.Visibility = viewState;
        }

        public bool IsComputingLayout => _searchResultsRecyclerView?.IsComputingLayout ?? false;
        /// <summary>
        /// Returns null when there is no recycler view or when its layout manager is not a
        /// GridLayoutManager.
        /// </summary>
        public GridLayoutManager GetRecyclerViewLayoutManager() => _searchResultsRecyclerView?.GetLayoutManager() as GridLayoutManager;
    }
}
