/*
 * Picks one of two product list displays when the parent search results fragment creates its view,
 * and places it in that fragment's frame layout. The classic display is a RecyclerView built in
 * code; the other is a child fragment built by the fragment provider. The choice is kept in
 * UseClassicPlp, and most RecyclerView and adapter methods below return at once when it is false,
 * so callers can use them in either mode. OnCreateView must run first. CreateAndSetAdapter must
 * run before SetViewModel, SetIsBrandedResults and SetBrandedImageHeight, because those use the
 * adapter without a null check.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Adapters.Common;
using Next.Droid.Adapters.SearchResults;
using TelmeZo.Enumerations;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Services.Interfaces;
using Fragment = AndroidX.Fragment.App.Fragment;
using View = Android.Views.View;

namespace Next.Droid.Fragments.SearchResults
{
    public class PlpViewManager
    {
        private RecyclerView _searchResultsRecyclerView;
        private SearchResultsAdapter _searchResultsAdapter;
        private Fragment _searchResultsFragment;
        private FrameLayout _frameLayout;
        private readonly IFeatureService _featureService;
        private readonly IFragmentProvider _fragmentProvider;

        public bool UseClassicPlp { get; private set; }
        public RecyclerView SearchResultsRecyclerView => _searchResultsRecyclerView;
        public SearchResultsAdapter SearchResultsAdapter => _searchResultsAdapter;

        public PlpViewManager(IFeatureService featureService, IFragmentProvider fragmentProvider)
        {
            _featureService = featureService;
            _fragmentProvider = fragmentProvider;
        }

        internal void OnCreateView(View view, SearchResultsBaseFragment parentFragment)
        {
            // The enhanced display is wanted when the "EnhancedPLP" feature is active or the view
            // model reports a sale event.
            bool useEnhancedPlp = _featureService.IsFeatureActive("EnhancedPLP", null) || parentFragment.ViewModel.IsSaleEvent();

            // Any one of these conditions forces the classic display, even over useEnhancedPlp.
            // For example, a sale event whose search type is HeatmapCollectionResults still gets
            // the classic list.
            UseClassicPlp = parentFragment.ViewModel.SearchType == SearchType.HeatmapCollectionResults 
                || !useEnhancedPlp 
                || IsCustomSofa(parentFragment);


            _frameLayout = view.FindViewById<FrameLayout>(Resource.Id.searchResultsFrameLayout);

            if (UseClassicPlp)
            {
                _searchResultsRecyclerView = new RecyclerView(parentFragment.Context);
                _searchResultsRecyclerView.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.WrapContent);
                // Turning off child and padding clipping lets list items draw outside the
                // RecyclerView's bounds and into its padding.
                _searchResultsRecyclerView.SetClipChildren(false);
                _searchResultsRecyclerView.SetClipToPadding(false);

                _frameLayout.AddView(_searchResultsRecyclerView);
            }
            else
            {
                // The fragment is built from the product list view model. The cast to the AndroidX
                // Fragment throws if the provider returns any other type. It then replaces
                // whatever is in the same frame layout, so the RecyclerView fields stay null in
                // this mode.
                var scrollRecieverFragment = _fragmentProvider.CreateFragment<IPlpViewModel>(parentFragment.ViewModel.ProductListViewModel, parentFragment.Context);
                _searchResultsFragment = (Fragment)scrollRecieverFragment;
                parentFragment.ChildFragmentManager
                    .BeginTransaction()
                    .Replace(Resource.Id.searchResultsFrameLayout, _searchResultsFragment)
                    .Commit();
            }
        }

        private static bool IsCustomSofa(SearchResultsBaseFragment parentFragment)
        {
            // Returns false if the fragment, view model or URL is null; otherwise it is a
            // case-insensitive substring match on the initial API URL.
            return parentFragment?.ViewModel?.InitialApiUrl?.Contains("sofa-collection", StringComparison.OrdinalIgnoreCase) == true;
        }

        internal void SetVisibility(ViewStates viewState)
        {
            // _frameLayout is set only in OnCreateView, so this needs that call to have happened
            // first.
            _frameLayout.Visibility = viewState;
        }

        /// <summary>
        /// Returns false when no RecyclerView exists, which covers enhanced mode and any call
        /// before OnCreateView.
        /// </summary>
        public bool IsComputingLayout => _searchResultsRecyclerView?.IsComputingLayout ?? false;

        public void AddOnScrollListener(RecyclerView.OnScrollListener scrollListener)
        {
            if(!UseClassicPlp)
            {
                return;
            }
            _searchResultsRecyclerView.AddOnScrollListener(scrollListener);
        }

        public void SetLayoutManager(SearchGridLayoutManager layoutManager)
        {
            if (!UseClassicPlp)
            {
                return;
            }
            _searchResultsRecyclerView.SetLayoutManager(layoutManager);
        }

        public void CreateAndSetAdapter(Context context)
        {
            if (!UseClassicPlp)
            {
                return;
            }
            _searchResultsAdapter = new SearchResultsAdapter(context);
            _searchResultsRecyclerView.SetAdapter(_searchResultsAdapter);
            _searchResultsRecyclerView.OverScrollMode = OverScrollMode.Never;
        }

        public GridLayoutManager GetRecyclerViewLayoutManager()
        {
            // Returns null in enhanced mode, or when the layout manager is not a
            // GridLayoutManager.
            return _searchResultsRecyclerView?.GetLayoutManager() as GridLayoutManager;
        }

        public void SetViewModel(SearchViewModel viewModel)
        {
            if (!UseClassicPlp)
            {
                return;
            }
            _searchResultsAdapter.SearchViewModel = viewModel;
        }

        public void NotifyDataSetChanged(Activity activity)
        {
            // The adapter null check covers a call made before CreateAndSetAdapter. The refresh is
            // posted to the UI thread because adapter notifications must run there.
            if ((!UseClassicPlp) || (_searchResultsAdapter == null))
            {
                return;
            }
            activity.RunOnUiThread(_searchResultsAdapter.NotifyDataSetChanged);
        }

        public void UpdateFooter(Context context, SearchViewModel viewModel, IPixelDipConverterProvider pixelDipConverter, SearchResultsColumnLayout columnLayout)
        {
            if (!UseClassicPlp)
            {
                return;
            }
            // With the offset at 0, the one-column padding below works out to sizeInPixels on the
            // left and -sizeInPixels on the right.
            var searchViewWidthOffset = 0;

            if (viewModel.SearchType.IsSaleClearance())
            {
                // The footer container is found by two nested tags. If either tag is not found,
                // relativelLayout is null and nothing changes.
                var relativelLayout = (RelativeLayout)_searchResultsRecyclerView.FindViewWithTag("SearchResultsFooterCardView")
                    ?.FindViewWithTag("SearchResultsFooterContainer");
                if (relativelLayout != null)
                {
                    var sizeInPixels = pixelDipConverter.GetPixelFromDips(10.0f);

                    // For example, if 10 dp converts to 30 px on a 1080 px screen, the width is
                    // 1080 - 60 = 1020. Top padding is then 120, and bottom padding is 60 for one
                    // column or 90 otherwise.
                    var widthParam = context.Resources.DisplayMetrics.WidthPixels - sizeInPixels * 2;
                    var layoutParams = relativelLayout.LayoutParameters;
                    layoutParams.Width = widthParam;

                    if (columnLayout == SearchResultsColumnLayout.OneColumn)
                        relativelLayout.SetPadding(-searchViewWidthOffset + sizeInPixels, sizeInPixels * 4, searchViewWidthOffset - sizeInPixels, sizeInPixels * 2);
                    else
                        relativelLayout.SetPadding(0, sizeInPixels * 4, 0, sizeInPixels * 3);
                    // The parameters object is assigned back so the new width is applied to the
                    // view.
                    relativelLayout.LayoutParameters = layoutParams;
                }
            }
        }

        public void SetIsBrandedResults(bool isBrandedResults)
        {
            if (!UseClassicPlp)
            {
                return;
            }
            _searchResultsAdapter.IsBrandedResults = isBrandedResults;
        }

        public void SetBrandedImageHeight(int imageHeight)
        {
            if (!UseClassicPlp)
            {
                return;
            }
            _searchResultsAdapter.ContainerHeight = imageHeight;
        }

        internal void StopScroll()
        {
            if (!UseClassicPlp)
            {
                return;
            }
            // Stops any fling or smooth scroll that is in progress on the classic list.
            _searchResultsRecyclerView.StopScroll();
        }
    }
}
