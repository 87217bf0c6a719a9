/*
 * Shows a department's categories in a RecyclerView and swaps that list for a keyword-search list
 * whenever the base class raises ShowKeywordSearchAdapter or ShowNavigationAdapter. The view model
 * is initialised asynchronously from OnCreate while the view is built in OnCreateView, and
 * SetUpRecyclerViewAdapter does nothing until both have finished, so whichever path completes last
 * (or OnResume) attaches the adapter. The switching handlers are subscribed in OnResume and
 * removed in OnPause. A tapped category either becomes a storefront hot-spot tap, publishes a
 * category selection for its new-in link, or publishes a collection message, and the last two also
 * send analytics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Button;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.NewMenuLayout;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels.NewMenuLayout;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.NewMenuLayout;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using Rectangle = System.Drawing.Rectangle;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.NewMenuLayout
{
    public class NMLCategoriesFragment : BaseNMLFragment<CategoriesViewModel>
    {
        private RecyclerView _categoryRecyclerView;
        private RecyclerView.LayoutManager _layoutManager;
        private RecyclerView.Adapter _categoriesAdapter;
        /// <summary>
        /// Set from the Init continuation; with _isUiInitialized it gates SetUpRecyclerViewAdapter.
        /// </summary>
        private bool _isVmInitialized;
        /// <summary>
        /// Set only after InitializeView has looked up the views, so the adapter is never attached
        /// before the RecyclerView is found.
        /// </summary>
        private bool _isUiInitialized;
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.nml_categories_fragment;
            }
        }

        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly ICatalogueService _catalogueService = Ioc.Default.GetRequiredService<ICatalogueService>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly AlmeTix.Shared.SaleEvent.Admin.IAdminService _adminService = Ioc.Default.GetRequiredService<AlmeTix.Shared.SaleEvent.Admin.IAdminService>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        public ValvaVexTab? PreviousActiveTab { get; }

        /// <summary>
        /// Android recreates fragments through the public parameterless constructor, which leaves
        /// PreviousActiveTab null.
        /// </summary>
        public NMLCategoriesFragment()
        {
        }

        public NMLCategoriesFragment(ValvaVexTab? previousActiveTab)
        {
            PreviousActiveTab = previousActiveTab;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // The continuation may run before or after OnCreateView. If the view is not ready yet,
            // SetUpRecyclerViewAdapter returns early and OnResume attaches the adapter later.
            ViewModel.Init().ContinueWith(_ =>
            {
                _isVmInitialized = true;
                SetUpRecyclerViewAdapter();
            }, TaskContinuationOptions.ExecuteSynchronously).FireAndForget();

            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            InitializeView(view);
            // Set after InitializeView so the gate in SetUpRecyclerViewAdapter only opens once the
            // views exist.
            _isUiInitialized = true;
            return view;
        }

        private void InitializeView(View view)
        {
            if (view is ConstraintLayout cLayout)
            {
                ContainerLayout = cLayout;
            }

            _categoryRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.categoryRecyclerView);
            RecentSearchesHeaderTextView = view.FindViewById<TextView>(Resource.Id.nml_recent_searches_header_textview);
            CustomSearchBar = view.FindViewById<LinearLayout>(Resource.Id.custom_search_bar);
            SearchIcon = CustomSearchBar.FindViewById<ImageView>(Resource.Id.search_icon);
            SearchEditText = CustomSearchBar.FindViewById<EditText>(Resource.Id.search_edittext);
            CancelSearchImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.cancel_search_imagebutton);
            BarcodeScannerImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.barcode_scanner_imagebutton);
            CameraImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.camera_imagebutton);
            MicrophoneImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.microphone_imagebutton);
            Separator = view.FindViewById<View>(Resource.Id.nml_header_separator);
            VisualSearchToolbar = view.FindViewById<LinearLayout>(Resource.Id.visual_search_toolbar);
            VisualSearchCameraButton = view.FindViewById<MaterialButton>(Resource.Id.visual_search_camera_button);
            VisualSearchPhotosButton = view.FindViewById<MaterialButton>(Resource.Id.visual_search_photos_button);

            CancelSearchImageButton.Visibility = ViewStates.Gone;
            HidePrimaryNavigation = true;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Search uses the same department as the category list, and the search hint below is
            // read from it.
            KeywordSearchViewModel.Department = ViewModel.Department;
            SetUpRecyclerViewAdapter();
            // Subscribed here and removed in OnPause, so each resume adds one handler and repeated
            // resumes do not stack them.
            ShowKeywordSearchAdapter += SetUpKeywordSearchAdapter;
            ShowNavigationAdapter += SetUpRecyclerViewAdapter;
            UpdateSearchBarAndToolbar();
        }

        private void UpdateSearchBarAndToolbar()
        {
            SearchEditText.Hint = KeywordSearchViewModel.Department?.GetSearchHint(_valueProvider.NextUkSaleUrlIdentifiers, _stringProvider, _adminService);

            // Choice of toolbar: a named department that is neither a sale event nor seasons gets
            // its name as the title. Seasons gets a logo and no search bar or separator. Anything
            // else, such as a sale-event department, has the title text removed.
            if (!string.IsNullOrEmpty(ViewModel.Department?.Name) && !ViewModel.Department.IsSaleEventDepartment && !ViewModel.IsSeasonsDepartment)
            {
                UpdateToolbar(ViewModel.Department.Name);
            }
            else if (ViewModel.IsSeasonsDepartment)
            {
                ToolbarController?.AddSeasonsLogo(ViewModel.Department?.Name ?? string.Empty);
                CustomSearchBar.Visibility = ViewStates.Gone;
                Separator.Visibility = ViewStates.Gone;
            }
            else
            {
                ToolbarController?.RemoveToolbarTitleText();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            ShowKeywordSearchAdapter -= SetUpKeywordSearchAdapter;
            ShowNavigationAdapter -= SetUpRecyclerViewAdapter;
        }

        protected override void ApplyStyles()
        {
            base.ApplyStyles();
            _categoryRecyclerView.SetBackgroundColor(ColorResources.BackgroundDefaultColor.ToAndroid());
        }

        private void SetUpKeywordSearchAdapter()
        {
            ShowRecentSearchesHeader(false);
            // An attached search adapter is only refreshed. Otherwise it replaces the categories
            // adapter, which SetUpRecyclerViewAdapter rebuilds when navigation is shown again.
            if (_categoriesAdapter is KeywordSearchAdapter)
            {
                _categoriesAdapter.NotifyDataSetChanged();
                return;
            }

            _categoriesAdapter = new KeywordSearchAdapter(KeywordSearchViewModel, ShowRecentSearchesHeader, SearchEditText);
            _categoryRecyclerView.SetAdapter(_categoriesAdapter);
        }

        private void SetUpRecyclerViewAdapter()
        {
            if (!_isUiInitialized || !_isVmInitialized)
            {
                return;
            }

            // Each call builds a new layout manager and a new categories adapter, discarding
            // whatever adapter was attached, including a search adapter.
            _layoutManager = new LinearLayoutManager(Activity);
            _categoryRecyclerView?.SetLayoutManager(_layoutManager);

            _categoriesAdapter = null;
            _categoriesAdapter = new CategoriesAdapter(ViewModel, NavigationViewHolder_OnClick, PersonalisedViewHolder_OnClick);
            _categoryRecyclerView?.SetAdapter(_categoriesAdapter);

            // Returning to navigation clears any typed query and focus, except in the seasons
            // department, where the search bar is hidden.
            if (!ViewModel.IsSeasonsDepartment)
            {
                ShowRecentSearchesHeader(false);
                if (SearchEditText != null)
                {
                    SearchEditText.Text = string.Empty;
                    SearchEditText.ClearFocus();
                }
            }
        }

        private void PersonalisedViewHolder_OnClick(int index)
        {
            ViewModel.NavigateToPersonalisedCategory(index);
        }

        private void NavigationViewHolder_OnClick(int index, object sender, EventArgs eventArgs)
        {
            HideKeyboard();
            // Out-of-range indexes give null, which ends the method below.
            var category = ViewModel.Categories.ElementAtOrDefault(index);

            if (category == null || ViewModel.ShouldNavigateToSpecificContent(index))
            {
                return;
            }

            switch (category.NavType)
            {
                // Branches on the category's NavType string. Only these two values are special,
                // and every other value opens the category's collections.
                case "mission_links":
                    HandleHotSpot(eventArgs as View.TouchEventArgs, sender);
                    break;
                case "new_in":
                    // The link is the catalogue base address text followed by the department's
                    // new-in path. A null base address leaves just the path.
                    MessengerHub.PublishAsync(new CategorySelectedMessage(
                        _catalogueService.BaseAddress?.ToString() + ViewModel.DepartmentNewInLink, SearchType.Category, false));
                    ViewModel.TrackExponeaViewCategoryEvent($"New In");
                    // The label is the lowercased department name and new-in text joined by a
                    // space; "Women" and "New In" give "women new in".
                    _analytics.SendEventToFirebase("header", "nav_sub_cat_open", $"{ViewModel.Department?.Name?.ToLower() ?? string.Empty} {ViewModel.DepartmentNewInText?.ToLower() ?? string.Empty}");
                    break;
                default:
                    MessengerHub.PublishAsync(new NMLCollectionMessage(
                        ViewModel.GetCollectionsFromCategory(index),
                        ViewModel.Department,
                        ViewModel.GetCategoryName(index),
                        ViewModel.Department.IsSaleEventDepartment,
                        ViewModel.IsSeasonsDepartment)
                    );
                    // The same category name is used for both the Exponea event and the Firebase
                    // nav_sub_cat_open value, the latter lowercased.
                    var categoryName = ViewModel.GetCategoryName(index);
                    var parameters = new Dictionary<object, object> { { "nav_sub_cat_open", categoryName.ToLower() }, { "nav_cat_open", ViewModel.Department?.Name ?? string.Empty } };
                    ViewModel.TrackExponeaViewCategoryEvent(categoryName);
                    _analytics.SendEventToFirebase("header", parameters);
                    break;
            }
        }

        private void HandleHotSpot(View.TouchEventArgs e, object sender)
        {
            // Only touches on a FrameLayout are handled, and only the finger-up action counts as a
            // tap.
            if (sender is FrameLayout img && e != null)
            {
                if (e.Event?.Action == MotionEventActions.Up)
                {
                    // The coordinates are relative to the touched view and are truncated by the
                    // casts, so (120.7, 40.2) becomes (120, 40).
                    var tapLocation = new Point((int)e.Event.GetX(), (int)e.Event.GetY());
                    // Uses the view's left edge as X, but 0 instead of its top as Y.
                    var imageView = new Rectangle(img.Left, 0, img.Width, img.Height);
                    ViewModel.StorefrontTapped(tapLocation, imageView);
                }
            }
        }

        protected override bool IsKeywordSearchActive
        {
            get
            {
                // Search counts as active exactly when the list currently shows a
                // KeywordSearchAdapter.
                return _categoryRecyclerView.GetAdapter() is KeywordSearchAdapter;
            }
        }
    }
}
