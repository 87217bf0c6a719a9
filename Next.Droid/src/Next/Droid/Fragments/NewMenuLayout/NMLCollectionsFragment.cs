/*
 * Lists the collections of one category and drills down through sub-categories. For each level it
 * pushes a new instance of itself, or it asks the view model to open search results once no
 * sub-categories remain. Constructor flags decide whether the search bar is shown and whether
 * seasons styling is passed to the adapter. Like the categories screen, it swaps between its list
 * and a keyword-search list through base-class events subscribed in OnResume and removed in
 * OnPause. It differs in keeping a single collections adapter for its lifetime. Every tap sends a
 * Firebase "header" event describing the path taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Button;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.NewMenuLayout;
using TelmeZo.Extensions;
using TelmeZo.ViewModels.NewMenuLayout;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.SaleEvent.Navigation;
using AlmeTix.Shared.Services;

namespace Next.Droid.Fragments.NewMenuLayout
{
    public class NMLCollectionsFragment : BaseNMLFragment<CollectionViewModel>
    {
        private RecyclerView _collectionsRecyclerView;
        private RecyclerView.LayoutManager _layoutManager;
        private RecyclerView.Adapter _collectionsAdapter;
        /// <summary>
        /// When false, the search bar and separator are hidden and no search hint is set.
        /// </summary>
        private readonly bool _displaySearchBar;
        /// <summary>
        /// Passed to the adapter and to every nested instance created on drill-down.
        /// </summary>
        private readonly bool _isSeasonsDepartment;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.nml_collections_fragment;
            }
        }

        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly INavigationMappingService _navigationMappingService = Ioc.Default.GetRequiredService<INavigationMappingService>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly IAdminService _adminService = Ioc.Default.GetRequiredService<IAdminService>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        public NMLCollectionsFragment(bool displaySearchBar, bool isSeasonsDepartment)
        {
            _displaySearchBar = displaySearchBar;
            _isSeasonsDepartment = isSeasonsDepartment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            InitializeView(view);
            // Done after InitializeView because that is where CustomSearchBar and Separator are
            // found.
            if (!_displaySearchBar)
            {
                CustomSearchBar.Visibility = ViewStates.Gone;
                Separator.Visibility = ViewStates.Gone;
            }

            return view;
        }

        private void InitializeView(View view)
        {
            if (view is ConstraintLayout cLayout)
            {
                ContainerLayout = cLayout;
            }

            // A fresh layout manager is attached each time the view is created, because a new
            // RecyclerView cannot reuse the old one.
            _layoutManager = new LinearLayoutManager(Activity);
            _collectionsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.collectionRecyclerView);
            _collectionsRecyclerView.SetLayoutManager(_layoutManager);
            CustomSearchBar = view.FindViewById<LinearLayout>(Resource.Id.custom_search_bar);
            Separator = view.FindViewById<View>(Resource.Id.nml_header_separator);
            CancelSearchImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.cancel_search_imagebutton);
            SearchEditText = CustomSearchBar.FindViewById<EditText>(Resource.Id.search_edittext);
            RecentSearchesHeaderTextView = view.FindViewById<TextView>(Resource.Id.nml_recent_searches_header_textview);
            BarcodeScannerImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.barcode_scanner_imagebutton);
            CameraImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.camera_imagebutton);
            MicrophoneImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.microphone_imagebutton);
            SearchIcon = CustomSearchBar.FindViewById<ImageView>(Resource.Id.search_icon);
            VisualSearchToolbar = view.FindViewById<LinearLayout>(Resource.Id.visual_search_toolbar);
            VisualSearchCameraButton = view.FindViewById<MaterialButton>(Resource.Id.visual_search_camera_button);
            VisualSearchPhotosButton = view.FindViewById<MaterialButton>(Resource.Id.visual_search_photos_button);

            CancelSearchImageButton.Visibility = ViewStates.Gone;
            HidePrimaryNavigation = true;
        }

        public override void OnResume()
        {
            base.OnResume();
            ShowKeywordSearchAdapter += SetUpKeywordSearchAdapter;
            ShowNavigationAdapter += SetUpRecyclerViewAdapter;
            KeywordSearchViewModel.Department = ViewModel.Department;
            // The list is attached only when there is at least one collection; a null view model
            // makes the comparison false.
            if (ViewModel?.CollectionCount > 0)
            {
                SetUpRecyclerViewAdapter();
            }
            // The toolbar title keeps its previous text when the category title is empty.
            if (!String.IsNullOrEmpty(ViewModel.CategoryTitle))
            {
                UpdateToolbar(ViewModel.CategoryTitle);
            }
            if (_displaySearchBar)
            {
                // The hint is only needed when the search bar is visible.
                SearchEditText.Hint = KeywordSearchViewModel.Department?.GetSearchHint(_valueProvider.NextUkSaleUrlIdentifiers, _stringProvider, _adminService);
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            ShowKeywordSearchAdapter -= SetUpKeywordSearchAdapter;
            ShowNavigationAdapter -= SetUpRecyclerViewAdapter;
        }

        protected override bool IsKeywordSearchActive
        {
            get
            {
                // Search counts as active exactly when the list currently shows a
                // KeywordSearchAdapter.
                return _collectionsRecyclerView.GetAdapter() is KeywordSearchAdapter;
            }
        }

        private void SetUpKeywordSearchAdapter()
        {
            ShowRecentSearchesHeader(false);
            // An attached search adapter is refreshed; otherwise the collections list is swapped
            // for search, and the collections adapter stays kept for later.
            if (_collectionsRecyclerView.GetAdapter() is KeywordSearchAdapter keywordSearchAdapter)
            {
                keywordSearchAdapter.NotifyDataSetChanged();
                return;
            }

            _collectionsRecyclerView.SetAdapter(new KeywordSearchAdapter(KeywordSearchViewModel, ShowRecentSearchesHeader, SearchEditText));
        }

        private void SetUpRecyclerViewAdapter()
        {
            ShowRecentSearchesHeader(false);
            // One adapter is reused for the fragment's lifetime. If the view is recreated, the new
            // RecyclerView has no adapter (or search replaced it), so the kept one is attached again.
            if (_collectionsAdapter != null)
            {
                if (_collectionsRecyclerView.GetAdapter() != _collectionsAdapter)
                {
                    _collectionsRecyclerView.SetAdapter(_collectionsAdapter);
                }
                _collectionsAdapter.NotifyDataSetChanged();
                return;
            }

            // Created only on the first call. Later calls take the branch above and refresh this
            // same adapter.
            _collectionsAdapter = new CollectionsAdapter(ViewModel?
                                                                 .GetCollections(), NavigationViewHolder_OnClick, _isSeasonsDepartment);
            _collectionsRecyclerView.SetAdapter(_collectionsAdapter);
        }

        private void NavigationViewHolder_OnClick(int index)
        {
            // A missing category or a null sub-category list makes the comparison false, so the
            // tap goes to search results.
            bool hasSubCategories = ViewModel
                .GetCategoryFromIndex(index)
                ?.SubCategories?.Count > 0;

            if (hasSubCategories)
            {
                // Nested levels always hide the search bar, while the seasons flag is carried
                // down.
                var nextFragment = new NMLCollectionsFragment(false, _isSeasonsDepartment);

                var subCategories = _navigationMappingService.MapSubCategoriesToCategories(ViewModel
                    .GetCategoryFromIndex(index)?.SubCategories).ToList();

                // The child's view model is filled in before navigation. It gets the mapped
                // sub-categories, the same department and the tapped category's name, or an empty
                // string.
                nextFragment.ViewModel.SetProperties(subCategories, ViewModel.Department,
                    ViewModel.GetCategoryFromIndex(index).Name ?? string.Empty);

                // Navigation happens only from the phone or tablet start activity. Under any other
                // activity, a tap with sub-categories does nothing except send analytics.
                if (Activity is StartPhoneActivity phoneActivity)
                {
                    phoneActivity.Navigate(nextFragment, true);
                }
                else if (Activity is StartTabbedActivity tabletActivity)
                {
                    tabletActivity.Navigate(nextFragment, true);
                }
            }
            else
            {
                ViewModel.ProceedToSearchResults(index);
            }

            // Sent for both branches. The last value is the collection title trimmed and
            // lowercased, so " Dresses " becomes "dresses".
            var parameters = new Dictionary<object, object>
            {
                { "nav_cat_open", ViewModel.Department?.Name ?? string.Empty },
                {
                    "nav_sub_cat_open",
                    ViewModel.CategoryTitle ?? string.Empty
                }, { "nav_sub_sub_cat_open", ViewModel.GetCategoryFromIndex(index)?.Name ?? string.Empty }, { "nav_product_link", ViewModel.CollectionTitle(index).Trim().ToLower() }
            };

            _analytics.SendEventToFirebase("header", parameters);
        }
    }
}
