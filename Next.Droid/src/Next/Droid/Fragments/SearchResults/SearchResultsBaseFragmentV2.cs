/*
 * Builds and drives the shared product-listing screen that concrete search-result fragments
 * extend, binding a SearchViewModelV2 to a PlpViewManagerV2 that owns the results list.
 * OnCreateView inflates and wires the view once and caches it in mainView, so later calls return
 * the same view without repeating setup. OnStart refreshes data, applies the loading/no-results
 * state and starts property watchers. OnResume and OnPause attach and detach the scroll-timer
 * events and the ProductListScrolledMessage subscription as a pair, so each resume leaves exactly
 * one handler per event. Sorting opens a single-choice dialog whose result reloads the search.
 * Filter chips are restyled from the view model's filters and sort selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.Common;
using Next.Droid.Adapters.SearchResults;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Infrastructure;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Messages;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm.Modellers.Plp;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.SearchResults
{
    /// <summary>
    /// Subclasses supply the actual data loading by overriding DataRefresh, which this base calls
    /// on start and whenever SearchResults changes.
    /// </summary>
    public abstract class SearchResultsBaseFragmentV2 : BaseViewModelFragment<SearchViewModelV2>
    {
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly ITinyMessengerHub _messengerHub = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IFeatureService _featureService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITypefaceProvider _typefaceProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly IPixelDipConverterProvider pixelDipConverter = AlmeTix.Shared.Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IAnalyticsService _analytics = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IAppValueProvider _valueProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IControlStyleProvider _style = AlmeTix.Shared.Ioc.Default.GetRequiredService<IControlStyleProvider>();

        protected string FragmentReference;

        protected AndroidX.ConstraintLayout.Widget.ConstraintLayout toolbar;
        protected ImageView sortBackground;
        protected ImageView filterBackground;
        protected TextView sortTextView;
        protected TextView filterTextView;
        protected ImageView sortIndicator;
        protected ImageView filterIndicator;
        protected ImageButton backToTopButton;
        protected ImageButton tabletFilterButton;
        protected TextViewWithCustomFont recordCount;
        protected TextViewWithCustomFont categoryTitle;
        protected SearchResultsBackToTopScrollingViewBehaviour backToTopScrollingViewBehaviour;
        protected NextLoadingSpinnerView resultsLoadingView;
        protected TextViewWithCustomFont noRecordsText;
        protected RelativeLayout infinateFooter;
        protected RecyclerView searchResultsRecyclerView;
        protected LinearLayout quickFiltersLinearLayout;

        protected SearchResultsAdapter searchResultsAdapter;

        protected ImageView brandHeaderLogo;

        private View _titleContainer;
        protected SingleChoiceDialogFragment sortDialog;
        protected string[] sortByChoiceArray;
        protected string sortBySelectedDisplayName;
        protected int sortBySelectedIndex;

        protected TimeElapsedRecyclerViewOnScrollListener timeElapsedListener;
        protected Android.Content.Res.Orientation? lastKnownOrientation;

        protected View mainView;
        private bool isBackToTopShown;
        private GridLayoutManager layoutManager;
        private string _currentSort;
        protected RecyclerView quickFilterRecyclerView;
        private QuickFiltersBarAdapter quickFiltersAdapter;
        private LinearLayout quickLinksContainer;
        private TextViewWithCustomFont quickLinksDescription;
        private ViewTreeObserver quickLinksHeightListener;
        private bool quickLinksIsInView;
        private bool quickLinksLoaded;
        private QuickFilterOnScrollListener quickFilterOnScrollListener;
        private QuickFilterTrayOnScrollListener quickFilterTrayOnScrollListener;
        private SearchResultCustomOnScrollListener searchResultCustomOnScrollListener;

        private bool _fromPause;
        private bool quickLinksDescriptionOpen;
        private int _quickLinksContainerHeight;
        private const int MaxItemsInRow = 4;
        private const int ScrollPositionToHideBranding = 8;

        private ViewGroup _container;

        /// <summary>
        /// Static, so the count is shared by every instance of every subclass rather than kept per
        /// fragment.
        /// </summary>
        private static int imageLoadCount;

        private TinyMessageSubscriptionToken _didScrollFromXamarinFormsSubscriptionToken;

        /// <summary>
        /// Created in OnCreateView on the first inflation only, so it stays null until then and is
        /// reused afterwards.
        /// </summary>
        protected PlpViewManagerV2 PlpViewManager { get; private set; }

        public override string FragmentNameIdentifier => "SearchResultsFragment";
        public Department ResultsCreatedFromDepartment { get; set; }

        private SearchGridLayoutManager _searchGridLayoutManager;

        private Android.Content.Res.Orientation _orientation;
        private bool _isSBC;

        /// <summary>
        /// The setter only latches: assigning true when the flag is false sets it, and any later
        /// assignment, including false, is ignored.
        /// </summary>
        public bool isSBC
        {
            get => _isSBC;
            set
            {
                if (!_isSBC && value)
                {
                    _isSBC = value;
                }
            }
        }
        
        /// <summary>
        /// Filter chips that UpdateFilterOptionButton restyles; subclasses fill this list, and it
        /// starts empty so the styling loop does nothing until they do.
        /// </summary>
        protected IList<HorizontalFilterCell> HorizontalFilterCells { get; set; } = new List<HorizontalFilterCell>();

        protected SearchResultsBaseFragmentV2(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected SearchResultsBaseFragmentV2() : base()
        {
        }

        protected override bool IsSearchPage => true;

        /// <summary>
        /// Only the first call inflates and wires views; when mainView already exists it is
        /// returned as is, so the listeners, subscription and style setup are not repeated when the
        /// fragment's view is recreated.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _container = container;

            if (mainView == null)
            {
                PlpViewManager = AlmeTix.Shared.Ioc.Default.Construct<PlpViewManagerV2>();
                mainView = base.OnCreateView(inflater, container, savedInstanceState);

                // Any exception while wiring views is caught and reported as a
                // ContentChurnDetectedMessage, and the partly set up mainView is still returned.
                try
                {
                    resultsLoadingView = mainView.FindViewById<NextLoadingSpinnerView>(Next.Droid.Resource.Id.PLPLoadingScreen);
                    noRecordsText = mainView.FindViewById<TextViewWithCustomFont>(Next.Droid.Resource.Id.PLPNoRecordsText);
                    infinateFooter = mainView.FindViewById<RelativeLayout>(Next.Droid.Resource.Id.PLPInfiniteFooter);
                    sortTextView = mainView.FindViewById<TextView>(Next.Droid.Resource.Id.LocationDetailsSortTextView);
                    recordCount = mainView.FindViewById<TextViewWithCustomFont>(Next.Droid.Resource.Id.PLPRecordsCount);
                    categoryTitle = mainView.FindViewById<TextViewWithCustomFont>(Next.Droid.Resource.Id.PLPCategoryTitle);
                    _titleContainer = mainView.FindViewById<View>(Next.Droid.Resource.Id.TitleContainer);

                    var plpCategoryLabelStyle = _style.GetStyle<LabelControlStyle>("PLPCategoryLabel");
                    AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams parameters = (AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams)categoryTitle.LayoutParameters;

                    // A centred label style gives the title a bias of 0.5, which centres it in its
                    // constraints; any other alignment gives 0.0, which pins it to the start side.
                    if (plpCategoryLabelStyle.TextAlignment == Xamarin.Forms.TextAlignment.Center)
                    {
                        parameters.HorizontalBias = 0.5f;
                    }
                    else
                    {
                        parameters.HorizontalBias = 0.0f;
                    }
                    parameters.HorizontalChainStyle = AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams.ChainPacked;
                    categoryTitle.LayoutParameters = parameters;

                    // The title block is shown only for the classic listing layout.
                    _titleContainer.Visibility = PlpViewManager.UseClassicPlp ? ViewStates.Visible : ViewStates.Gone;

                    _labelStyleApplicator.ApplyStyle(categoryTitle, "PLPCategoryLabel");
                    _labelStyleApplicator.ApplyStyle(recordCount, "PLPListTotalItemCount");
                    TextViewHelpers.Translate(noRecordsText);
                    TextViewHelpers.Translate(sortTextView);

                    sortTextView.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);

                    backToTopButton = mainView.FindViewById<ImageButton>(Next.Droid.Resource.Id.SearchResultsBackToTopButton);
                    backToTopButton.SetImageResource(Next.Droid.Resource.Drawable.upwards_arrow);
                    // The back-to-top button starts fully transparent, matching isBackToTopShown
                    // starting as false, so the first ThresholdIn event fades it in.
                    backToTopButton.Alpha = 0;

                    // PlpViewManager gets the inflated view here, after the header views are
                    // styled and before the layout managers below are created, because
                    // SetColumnLayout later asks it for the list's layout manager.
                    PlpViewManager.OnCreateView(mainView, this);

                    brandHeaderLogo = mainView.FindViewById<ImageView>(Resource.Id.plp_brand_header);

                    _orientation = Resources.Configuration.Orientation;
                    // A separate grid manager starts with two columns and backs the back-to-top
                    // timer listener; SetColumnLayout keeps its span count in step with the chosen
                    // layout.
                    _searchGridLayoutManager = new SearchGridLayoutManager(Activity, 2, 1, false);
                    timeElapsedListener = new TimeElapsedRecyclerViewOnScrollListener(_searchGridLayoutManager, 3000, pixelDipConverter.GetPixelFromDips(600));

                    // This looks up the same TitleContainer id as _titleContainer, so the
                    // quick-filter setup below only runs when that container exists in the layout.
                    quickLinksContainer = mainView.FindViewById<LinearLayout>(Resource.Id.TitleContainer);

                    if (quickLinksContainer != null)
                    {
                        quickLinksIsInView = true;
                        quickLinksDescription = mainView.FindViewById<TextViewWithCustomFont>(Resource.Id.quickLinksDescription);
                        quickFilterRecyclerView = mainView.FindViewById<RecyclerView>(Resource.Id.quickFiltersRecyclerView);
                        quickFiltersLinearLayout = mainView.FindViewById<LinearLayout>(Resource.Id.quickFilterOffsetScroll);
                        quickFilterOnScrollListener = new QuickFilterOnScrollListener { QuickLinksContainer = quickLinksContainer, orginalHeight = 0 };

                        quickFilterTrayOnScrollListener = new QuickFilterTrayOnScrollListener { LinearContainer = quickFiltersLinearLayout, QuickLinksContainer = quickFilterRecyclerView };
                        // The subscription taken here is dropped in OnPause or OnStop and renewed
                        // in OnResume.
                        _didScrollFromXamarinFormsSubscriptionToken = _messengerHub.Subscribe<ProductListScrolledMessage>(DidScrollFromXamarinFormsCollectionView);
                        
                        searchResultCustomOnScrollListener = new SearchResultCustomOnScrollListener();
                        searchResultCustomOnScrollListener.OnScrollEvent += HideShowBrandedLogo;
                        
                        quickLinksHeightListener = quickLinksContainer.ViewTreeObserver;

                        // The global-layout callback re-measures the container on every layout
                        // pass, so the heights the scroll listener uses follow the container as
                        // its content changes.
                        if (quickLinksHeightListener.IsAlive)
                            quickLinksHeightListener.GlobalLayout += SetMarginAndPaddingForQuickLinks;
                    }

                    SetColumnLayout(ViewModel.ColumnLayout);

                    // Quick links get their horizontal layout manager only when the SearchBanners
                    // feature is on and configurable quick filters are off; otherwise, if the
                    // container exists, the quick-filter row is hidden.
                    if (ClientSession.Current.FeatureIncluded("SearchBanners") && quickLinksIsInView && !_valueProvider.ShowConfigurableQuickFilters)
                    {
                        InitQuickLinks();
                    }
                    else if (quickLinksIsInView)
                    {
                        SetQuickLinksFeatureVisibilty(false);
                    }
                    // Lets the view model pop this fragment off the back stack itself, for example
                    // when a storefront result arrives.
                    ViewModel.RemoveFromBackStack = RemoveFragmentFromBackStack;
                }
                catch (Exception)
                {
                    _messengerHub.PublishAsync(new ContentChurnDetectedMessage(this));
                }
            }

            return mainView;
        }

        /// <summary>
        /// Forwards scrolls reported by the forms collection view to the tray listener, which moves
        /// the quick-filter tray to match.
        /// </summary>
        private void DidScrollFromXamarinFormsCollectionView(ProductListScrolledMessage message)
        {
            quickFilterTrayOnScrollListener.TrayUpdate(quickFilterRecyclerView, message);
        }

        /// <summary>
        /// Hides the brand logo once the first visible item is past position 8: at position 9 it is
        /// hidden, at 8 it stays. Nothing here shows it again after scrolling back up.
        /// </summary>
        private void HideShowBrandedLogo(object sender, OnScrollEventArgs scrollEventArgs)
        {
            var layoutManager = (LinearLayoutManager)PlpViewManager.SearchResultsRecyclerView.GetLayoutManager();

            if (layoutManager.FindFirstVisibleItemPosition() > ScrollPositionToHideBranding && brandHeaderLogo.Visibility != Android.Views.ViewStates.Gone)
            {
                brandHeaderLogo.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        private void InitQuickLinks()
        {
            RecyclerView.LayoutManager layoutManager = new AlmeTix.Android.Controls.SmoothLinearLayoutManager(Context, LinearLayoutManager.Horizontal, false, 150f);
            quickFilterRecyclerView.SetLayoutManager(layoutManager);
        }

        /// <summary>
        /// Runs on every layout pass. quickLinksLoaded becomes true once the container is taller
        /// than the height stored on the previous pass while the description is closed; for
        /// example, growing from 120 to 150 sets it. The scroll listener's orginalHeight is then
        /// set to twice the current height (150 gives 300), and the current height is stored for
        /// the next comparison.
        /// </summary>
        public void SetMarginAndPaddingForQuickLinks(object sender, EventArgs e)
        {
            if (quickLinksContainer.Height >= _quickLinksContainerHeight && quickLinksContainer.Height > _quickLinksContainerHeight && !quickLinksDescriptionOpen)
            {
                quickLinksLoaded = true;
            }

            quickFilterOnScrollListener.orginalHeight = quickLinksContainer.Height * 2;
            _quickLinksContainerHeight = quickLinksContainer.Height;
        }

        /// <summary>
        /// The layout manager is fetched lazily from PlpViewManager because it may not exist at
        /// creation time. The quick-filter tray's translation is reset as well, so it is not left
        /// offset after the list jumps back to the top.
        /// </summary>
        public void ScrollToTop()
        {
            if (layoutManager == null)
            {
                layoutManager = PlpViewManager.GetRecyclerViewLayoutManager();
            }

            layoutManager?.ScrollToPosition(0);

            quickFiltersLinearLayout.TranslationY = 0;
        }

        public void ScrollToPosition(int position)
        {
            if (layoutManager == null)
            {
                layoutManager = PlpViewManager.GetRecyclerViewLayoutManager();
            }

            layoutManager?.ScrollToPosition(position);
        }

        /// <summary>
        /// The container background is set to white before expanding. Collapsing leaves the
        /// background unchanged.
        /// </summary>
        private void ToggleQuickLinksDescription(object sender, EventArgs e)
        {
            if (quickLinksDescriptionOpen)
            {
                CollapseAnimation.Collapse(quickLinksDescription);
                quickLinksDescriptionOpen = false;
            }
            else
            {
                quickLinksContainer.SetBackgroundColor(Color.White);
                ExpandAnimation.Expand(quickLinksDescription);
                quickLinksDescriptionOpen = true;
            }
        }

        /// <summary>
        /// The description is always collapsed and hidden, whatever the argument; only the
        /// quick-filter list and its wrapper follow the argument.
        /// </summary>
        public void SetQuickLinksFeatureVisibilty(bool visibilityBool)
        {
            ViewStates visibility = visibilityBool ? ViewStates.Visible : ViewStates.Gone;

            quickLinksDescriptionOpen = false;
            quickLinksDescription.Visibility = ViewStates.Gone;
            quickFilterRecyclerView.Visibility = visibility;
            quickFiltersLinearLayout.Visibility = visibility;
        }

        /// <summary>
        /// SetUIState runs after DataRefresh(true) so the loading or no-results state reflects the
        /// status set by the refresh, and the watchers start last so they react only to later
        /// changes.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            DataRefresh(true);
            SetUIState();

            InitWatchers();
        }

        public override void OnStop()
        {
            base.OnStop();

            _messengerHub.Unsubscribe<ProductListScrolledMessage>(_didScrollFromXamarinFormsSubscriptionToken);
        }

        /// <summary>
        /// Removing the timer handlers here pairs with adding them in OnResume, so repeated
        /// pause/resume cycles do not stack duplicate handlers.
        /// </summary>
        public override void OnPause()
        {
            timeElapsedListener.TimeElapsedEvent -= HideBackToTopEvent;
            timeElapsedListener.ThresholdOutEvent -= HideBackToTopEvent;
            timeElapsedListener.ThresholdInEvent -= ShowBackToTopEvent;

            _messengerHub.Unsubscribe<ProductListScrolledMessage>(_didScrollFromXamarinFormsSubscriptionToken);

            backToTopButton.Click -= BackToTopButton_Click;

            // Saved so OnResume can tell whether the device rotated while paused.
            lastKnownOrientation = Resources.Configuration.Orientation;

            // Publishing a null department clears the navigation highlight while the fragment is
            // paused; OnResume highlights the originating department again.
            _messengerHub.PublishAsync(new NavigationHighlightMessage(null));

            base.OnPause();
            // Set only after the first pause, so the analytics event in OnResume is skipped on the
            // first resume and sent on every later one.
            _fromPause = true;
        }

        public override void OnResume()
        {
            base.OnResume();
            Title = ViewModel?.SearchTitle;

            // Any earlier subscription is dropped before subscribing again, so only one handler
            // for scroll messages is live per resume.
            if (_didScrollFromXamarinFormsSubscriptionToken != null)
            {
                _messengerHub.Unsubscribe<ProductListScrolledMessage>(_didScrollFromXamarinFormsSubscriptionToken);
            }

            _didScrollFromXamarinFormsSubscriptionToken = _messengerHub.Subscribe<ProductListScrolledMessage>(DidScrollFromXamarinFormsCollectionView);

            imageLoadCount = 0;

            timeElapsedListener.TimeElapsedEvent += HideBackToTopEvent;
            timeElapsedListener.ThresholdOutEvent += HideBackToTopEvent;
            timeElapsedListener.ThresholdInEvent += ShowBackToTopEvent;

            // On the first resume lastKnownOrientation is still null, so the column layout is
            // always applied then; after that it is reapplied only if the orientation changed
            // while paused.
            if (lastKnownOrientation != Resources.Configuration.Orientation)
            {
                SetColumnLayout(ViewModel.ColumnLayout);
            }

            _messengerHub.PublishAsync(new NavigationHighlightMessage(ResultsCreatedFromDepartment));

            if (_fromPause)
            {
                ViewModel.SendFacebookSearchResultsEvent();
            }
        }

        /// <summary>
        /// Counts up and wraps at 4: from 3 the next call gives 4, which is reset to 0 at once, so
        /// the value stays between 0 and 3. OnResume also resets it.
        /// </summary>
        public static void IncrementImageLoadCount()
        {
            imageLoadCount++;

            if (imageLoadCount >= 4)
            {
                imageLoadCount = 0;
            }
        }

        /// <summary>
        /// Title changes update both the on-screen label and the toolbar. Result changes trigger a
        /// non-forced refresh, and status changes rerun SetUIState.
        /// </summary>
        public virtual void InitWatchers()
        {
            ViewModel.WatchProperty(nameof(ViewModel.SearchTitle), UpdateTitle);
            ViewModel.WatchProperty(nameof(ViewModel.SearchResults), () => DataRefresh(false));
            ViewModel.WatchProperty(nameof(ViewModel.Status), SetUIState);
        }

        protected virtual async void LoadMoreResults(object sender, EventArgs e)
        {
            await ViewModel.LoadMoreItems();
        }

        /// <summary>
        /// An existing sortDialog means a sort is already open or still applying, so repeat taps
        /// are ignored until ApplySort or cancel clears the field.
        /// </summary>
        protected void SortButton_Click(object sender, EventArgs e)
        {
            if (sortDialog != null)
            {
                return;
            }

            HideKeyboard();

            // Tracking
            _analytics.SendEventToFirebase("screen_element", "favourites", "PLP Sort");

            // The dialog is built from the current option names on each open, so the list follows
            // whatever sorting options the latest search returned.
            sortByChoiceArray = ViewModel.SearchSorting.Options.Select(o => o.Name).ToArray();

            sortDialog = new SingleChoiceDialogFragment(sortByChoiceArray, Activity, sortBySelectedIndex, StringExtensions.Translate("Sort Results By"), StringExtensions.Translate("OK"), StringExtensions.Translate("CANCEL"), Resource.Style.MaredsDialogUnboundedStyle);
            sortDialog.ChoiceSelected += ApplySort;
            sortDialog.CancelSelected += SortDialog_CancelSelected;
            sortDialog.Show(FragmentManager, "sortButton");
        }

        /// <summary>
        /// Handlers are unhooked first so the dialog cannot fire into this fragment again.
        /// ElementAtOrDefault yields null for an index outside the options, in which case sort_type
        /// is left out of the analytics event and only sort_box is sent.
        /// </summary>
        protected virtual async void ApplySort(object sender, int choice)
        {
            sortDialog.ChoiceSelected -= ApplySort;
            sortDialog.CancelSelected -= SortDialog_CancelSelected;

            EpmPlpModels.SortOption sortStrategy = ViewModel.SearchSorting?.Options?.ElementAtOrDefault(choice);
            Dictionary<object, object> dict = new Dictionary<object, object>();
            if (sortStrategy?.Name is String sortText)
            {
                dict.Add("sort_type", sortText);
            }
            dict.Add("sort_box", "open");

            _analytics.SendEventToFirebase("PLP", dict);
            string sortUrlParamater = sortStrategy?.Value;

            // Choice 0, the first option, hides the indicator; any other choice shows it.
            if (sortIndicator != null)
            {
                sortIndicator.Visibility = choice == 0 ? ViewStates.Invisible : ViewStates.Visible;
            }

            sortBySelectedIndex = choice;

            // The search is reloaded before product summaries are fetched. sortDialog is cleared
            // only after both awaits, so the sort button stays blocked for the whole reload.
            if (ViewModel.SearchSorting != null)
            {
                ViewModel.SearchSorting.Selected = sortStrategy.Value ?? string.Empty;

                await ViewModel.LoadSearchAsync(true);
                await ViewModel.LoadProductSummariesAsync();
            }

            ScrollToTop();
            sortDialog = null;
        }
        
        private void SortDialog_CancelSelected(object sender, EventArgs e)
        {
            sortDialog.ChoiceSelected -= ApplySort;
            sortDialog.CancelSelected -= SortDialog_CancelSelected;
            sortDialog = null;
        }

        /// <summary>
        /// Work is marshalled onto the UI thread. The isBackToTopShown flag stops a fade-in from
        /// restarting while the button is already visible.
        /// </summary>
        protected void ShowBackToTopEvent(object sender, EventArgs e)
        {
            try
            {
                Activity.RunOnUiThread(() =>
                {
                    if (!isBackToTopShown)
                    {
                        isBackToTopShown = true;
                        backToTopButton.Animate().Alpha(1).SetDuration(200);
                    }
                });
            }
            catch (Exception)
            {
                // Just in case Xamarin are doing something fancy internally!
            }
        }

        /// <summary>
        /// Fades out over 500 ms, slower than the 200 ms fade-in, and does nothing if the button is
        /// already hidden.
        /// </summary>
        protected void HideBackToTopEvent(object sender, EventArgs e)
        {
            try
            {
                Activity.RunOnUiThread(() =>
                {
                    if (isBackToTopShown)
                    {
                        isBackToTopShown = false;
                        backToTopButton.Animate().Alpha(0).SetDuration(500);
                    }
                });
            }
            catch (Exception)
            {
                // Just in case Xamarin are doing something fancy internally!
            }
        }

        /// <summary>
        /// Hides the button straight away instead of waiting for the scroll listener to report
        /// leaving the threshold.
        /// </summary>
        protected void BackToTopButton_Click(object sender, EventArgs e)
        {
            ScrollToTop();
            HideBackToTopEvent(null, null);
        }

        /// <summary>
        /// Default and NotDefined show the loading view. LoadedNoResults shows the no-records text.
        /// All three of these hide the results list; other statuses show it.
        /// </summary>
        protected virtual void SetUIState()
        {
            Activity.RunOnUiThread(() =>
            {
                bool showLoadingScreen = ViewModel.Status == SearchStatus.Default || ViewModel.Status == SearchStatus.NotDefined;
                if (showLoadingScreen)
                {
                    "Next Create plp spinner".Clone();
                }

                resultsLoadingView.Visibility = showLoadingScreen ? ViewStates.Visible : ViewStates.Gone;

                if (noRecordsText != null)
                {
                    noRecordsText.Visibility = ViewModel.Status == SearchStatus.LoadedNoResults ? ViewStates.Visible : ViewStates.Gone;
                }

                // A storefront search that resolves to a storefront removes this results page from
                // the back stack.
                if (ViewModel.Status == SearchStatus.LoadStoreFront && ViewModel.SearchType == SearchType.StoreFront)
                {
                    RemoveFragmentFromBackStack();
                }

                PlpViewManager.SetVisibility(ViewModel.Status == SearchStatus.Default || ViewModel.Status == SearchStatus.NotDefined || ViewModel.Status == SearchStatus.LoadedNoResults ? ViewStates.Gone : ViewStates.Visible);

                UpdateFilterOptionButton();
            });

            // These two layout calls run on the calling thread, outside the RunOnUiThread block
            // above, and are skipped when no behaviour has been assigned.
            backToTopScrollingViewBehaviour?.SetLayout(backToTopButton, null, null, null, null);
            backToTopScrollingViewBehaviour?.SetLayoutOfBottomQuickFilters(quickFiltersLinearLayout, null, null, null, null);
        }

        /// <summary>
        /// Returns early while filters are null, so chip styling waits until a search has produced
        /// filters.
        /// </summary>
        public void UpdateFilterOptionButton()
        {
            //wait until we actually have filters to set up the UI
            if (ViewModel.SearchFilters == null)
            {
                return;
            }

            if (filterIndicator != null)
            {
                if (ViewModel?.SearchFilters?.Count() > 0)
                {
                    AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.Filter priceFilter = ViewModel.SearchFilters.FirstOrDefault(x => x.Type == EpmPlpModels.FilterType.Range);
                    // The price filter counts as changed when either selected bound differs from
                    // its range limit; for example, Min 0 and Max 100 with SelectedMax 80 counts.
                    bool priceRangeChanged = priceFilter != null && (priceFilter.SelectedMin != priceFilter.Min || priceFilter.SelectedMax != priceFilter.Max);

                    EpmPlpModels.Filter isItemSelected = ViewModel.SearchFilters.FirstOrDefault(filter => filter.Options?.FirstOrDefault(o => o.Selected) is not null);

                    // True only when the selected sort differs from the first option's value. For
                    // options with values X and Y and Y selected, it is true. With no options the
                    // comparison is null, so the result is false.
                    bool sortOptionSelected = ViewModel.SearchSorting?.Options?.FirstOrDefault()?.Value?.Equals(ViewModel.SearchSorting?.Selected ?? string.Empty) == false;

                    filterIndicator.Visibility = isItemSelected != null || priceRangeChanged ? ViewStates.Visible : ViewStates.Invisible;

                    var selectedFilterNames = ViewModel.SearchFilters.Where(filter => filter.Options?.Any(option => option.Selected) == true).Select(filter => filter.Name).ToHashSet();
                    foreach (HorizontalFilterCell item in HorizontalFilterCells)
                    {
                        // A chip is highlighted when its FullFilterName matches a filter that has
                        // a selected option. The all-filters chip is also highlighted when any
                        // option, a changed price range or a non-default sort is active.
                        if (selectedFilterNames.Contains(item.FullFilterName) || (item.IsAllFilters && (isItemSelected != null || priceRangeChanged || sortOptionSelected)))
                        {
                            Xamarin.Forms.Platform.Android.ViewExtensions.SetBackground(item, ContextCompat.GetDrawable(Context, Resource.Drawable.roundedFilterBackgroundPLP_selected));
                            item.Selected = true;
                        }
                        else
                        {
                            Xamarin.Forms.Platform.Android.ViewExtensions.SetBackground(item, ContextCompat.GetDrawable(Context, Resource.Drawable.roundedFilterBackgroundPLP));
                            item.Selected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty in the base class; forceReload is true from OnStart and false when SearchResults
        /// changes.
        /// </summary>
        protected virtual void DataRefresh(bool forceReload = false) { }

        private void UpdateTitle()
        {
            if (categoryTitle != null)
            {
                categoryTitle.Text = ViewModel?.SearchTitle;
            }
            ToolbarController?.SetPlpTitle(ViewModel?.SearchTitle, true);
        }

        /// <summary>
        /// Both the list's layout manager and the timer's grid use the column layout's integer
        /// value as their span count. The grid falls back to OneColumn when that value is below 1,
        /// because a grid needs at least one span.
        /// </summary>
        protected virtual void SetColumnLayout(SearchResultsColumnLayout columnLayout)
        {
            ViewModel.ColumnLayout = columnLayout;

            if (layoutManager == null)
            {
                layoutManager = PlpViewManager.GetRecyclerViewLayoutManager();
            }

            if (layoutManager != null)
            {
                layoutManager.SpanCount = (int)columnLayout;
            }
            _searchGridLayoutManager.SpanCount = (int)columnLayout < 1 ? (int)SearchResultsColumnLayout.OneColumn : (int)columnLayout;
        }

        protected virtual void RemoveFragmentFromBackStack()
        {
            Activity?.SupportFragmentManager?.PopBackStack();
        }

        /// <summary>
        /// DismissAllowingStateLoss lets the dialog close even after the activity has saved its
        /// state; any exception is swallowed.
        /// </summary>
        public override void DismissActiveDialogue()
        {
            try
            {
                sortDialog?.DismissAllowingStateLoss();
            }
            catch (Exception)
            {
                // Just in case Xamarin are doing something fancy internally!
            }
        }
    }
}
