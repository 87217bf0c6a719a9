/*
 * Renders the root departments page of the new menu layout, which doubles as the search entry
 * point. InitializeView binds the layout's list, search bar and visual-search controls to
 * properties of the base class. It is IPersisted, so when it is a FragmentNavigationController
 * root it is resumed rather than rebuilt. The one RecyclerView switches between a departments
 * adapter and a keyword-search adapter, driven by view-model and base-class events. Those handlers
 * are attached in OnResume and detached in OnPause, so they run only while the page is resumed.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Button;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.NewMenuLayout;
using TelmeZo.ViewModels.NewMenuLayout;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Forms.Platform.Android;
using Object = Java.Lang.Object;
using Resource = Next.Droid.Resource;
using View = Android.Views.View;

namespace Next.Droid.Fragments.NewMenuLayout
{
    public class NMLDepartmentsFragment : BaseNMLFragment<DepartmentsViewModel>, IPersisted
    {
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();

        private RecyclerView _departmentsRecyclerView;
        private RecyclerView.LayoutManager _layoutManager;
        private RecyclerView.Adapter _departmentsAdapter;

        protected override int LayoutResource => Resource.Layout.fragment_departments;
        public override bool IsRootPage => true;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Views are bound before HidePrimaryNavigation is set and before any resume handler
            // uses them.
            InitializeView(view);

            HidePrimaryNavigation = true;

            return view;
        }
        /// <summary>
        /// Fills the base class's search-bar and visual-search properties, which later feed
        /// SearchEditTextOnFocus, the keyword adapter and OnResume.
        /// </summary>
        private void InitializeView(View view)
        {
            // Only a ConstraintLayout root is stored; any other root leaves ContainerLayout
            // unchanged.
            if (view is ConstraintLayout constraintLayout)
            {
                ContainerLayout = constraintLayout;
            }
            _departmentsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.departments);
            RecentSearchesHeaderTextView = view.FindViewById<TextView>(Resource.Id.recntSrchHeaderText);

            #region Search Bar
            CustomSearchBar = view.FindViewById<LinearLayout>(Resource.Id.departmentsSearchBar);
            // The search controls are looked up inside the search bar rather than the whole view,
            // so their ids resolve within that bar.
            SearchIcon = CustomSearchBar.FindViewById<ImageView>(Resource.Id.searchIcon);
            SearchEditText = CustomSearchBar.FindViewById<EditText>(Resource.Id.searchEditText);
            CancelSearchImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.cancelSearchImageButton);
            BarcodeScannerImageButton= CustomSearchBar.FindViewById<ImageButton>(Resource.Id.barcodeImageButton);
            CameraImageButton= CustomSearchBar.FindViewById<ImageButton>(Resource.Id.cameraSearchImageButton);
            MicrophoneImageButton = CustomSearchBar.FindViewById<ImageButton>(Resource.Id.microphoneSearchImageButton);
            #endregion

            Separator = view.FindViewById<View>(Resource.Id.departmentSeparator);
            // The cancel button starts hidden.
            CancelSearchImageButton.Visibility = ViewStates.Gone;

            VisualSearchToolbar = view.FindViewById<LinearLayout>(Resource.Id.viewVisualSearchBar);
            VisualSearchCameraButton = view.FindViewById<MaterialButton>(Resource.Id.visual_search_camera_button);
            VisualSearchPhotosButton = view.FindViewById<MaterialButton>(Resource.Id.visual_search_photo_button);

            SearchEditText.Hint = _stringProvider.SearchBarHint;
        }

        protected override void ApplyStyles()
        {
            base.ApplyStyles();
            _departmentsRecyclerView.SetBackgroundColor(ColorResources.BackgroundDefaultColor.ToAndroid());
        }

        public override void OnResume()
        {
            base.OnResume();
            _analyticsService.TrackScreenName("Search", "Search");

            // Departments already loaded are shown at once. When the list is empty, the adapter is
            // set later through DepartmentsLoadedAction.
            if (ViewModel.GetDepartments().Count > 0)
                SetUpRecyclerViewAdapter();
            // Each resume starts with an empty search box.
            SearchEditText.Text = string.Empty;
            // Subscribing here and unsubscribing in OnPause keeps one handler per resume; without
            // the removal each resume would add another.
            ViewModel.DepartmentsLoadedAction += SetUpRecyclerViewAdapter;
            ShowKeywordSearchAdapter += SetUpKeywordSearchAdapter;
            ShowNavigationAdapter += SetUpRecyclerViewAdapter;

            DrawerMenuController.DrawerIndicatorEnabled = true;
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.DepartmentsLoadedAction -= SetUpRecyclerViewAdapter;
            ShowKeywordSearchAdapter -= SetUpKeywordSearchAdapter;
            ShowNavigationAdapter -= SetUpRecyclerViewAdapter;
        }

        private void SetUpRecyclerViewAdapter()
        {
            // A new adapter is built from the current department list on each call, together with
            // the sale-banner settings.
            _departmentsAdapter = new DepartmentsAdapter(ViewModel.GetDepartments(),
                ViewModel.IsSaleEventDepartmentBanner,
                ViewModel.SaleEventBannerImageName);
            _layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _departmentsRecyclerView.SetLayoutManager(_layoutManager);
            _departmentsRecyclerView.SetAdapter(_departmentsAdapter);
        }
        private void SetUpKeywordSearchAdapter()
        {
            _layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _departmentsRecyclerView.SetLayoutManager(_layoutManager);
            // The keyword adapter receives the search box and the recent-searches header callback
            // along with the keyword view model.
            _departmentsAdapter = new KeywordSearchAdapter(KeywordSearchViewModel, ShowRecentSearchesHeader, SearchEditText);
            _departmentsRecyclerView.SetAdapter(_departmentsAdapter);
        }

        public override void SearchEditTextOnFocus(bool searchActive)
        {
            base.SearchEditTextOnFocus(searchActive);
            // The drawer indicator call gets the opposite of searchActive.
            HideDrawerMenuIndicator(!searchActive);
        }

        /// <summary>
        /// The search state is read from the adapter in use, so no separate flag has to be kept in
        /// step.
        /// </summary>
        protected override bool IsKeywordSearchActive =>
            _departmentsRecyclerView.GetAdapter() is KeywordSearchAdapter;
    }
}
