/*
 * Runs the shared search results screen. It inflates the layout once, hands the result list to
 * PlpViewManager, and keeps the title, sort, filter, quick-filter, branded-header and back-to-top
 * controls in step with SearchViewModel. OnCreateView builds the views, scroll listeners and grid
 * layout manager, and loads the stored column layout before the adapter is created. OnStart then
 * runs DataRefresh, SetUIState and InitWatchers, so later view-model property changes flow back
 * through the same methods. OnPause and OnResume detach and reattach the back-to-top handlers and
 * the scroll message subscription, and OnResume and OnConfigurationChanged recompute the column
 * count when orientation changes.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Java.Lang;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.Common;
using Next.Droid.Adapters.SearchResults;
using Next.Droid.Helpers;
using Next.Droid.Platform;
using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Infrastructure;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.SearchResults
{
    public abstract class SearchResultsBaseFragment : BaseViewModelFragment<SearchViewModel>
    {
        protected string FragmentReference;
        public override string FragmentNameIdentifier => "SearchResultsFragment";
        /// <summary>
        /// Published in OnResume as the department to highlight in navigation; OnPause publishes a
        /// null department to clear it.
        /// </summary>
        public Department ResultsCreatedFromDepartment { get; set; }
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
        /// <summary>
        /// Created once in OnCreateView, where it receives the scroll listeners, the grid layout
        /// manager and the adapter built here.
        /// </summary>
        protected PlpViewManager PlpViewManager { get; private set; }
        protected SearchResultsBackToTopScrollingViewBehaviour backToTopScrollingViewBehaviour;
        protected NextLoadingSpinnerView resultsLoadingView;
        protected TextViewWithCustomFont noRecordsText;
        protected RelativeLayout infinateFooter;
        protected RecyclerView searchResultsRecyclerView;
        protected LinearLayout quickFiltersLinearLayout;
        protected SearchResultsAdapter searchResultsAdapter;
        protected IList<HorizontalFilterCell> HorizontalFilterCells { get; set; } = new List<HorizontalFilterCell>();
        protected ImageView brandHeaderLogo;
        View _titleContainer;
        protected SingleChoiceDialogFragment sortDialog;
        protected string[] sortByChoiceArray;
        protected string sortBySelectedDisplayName;
        protected int sortBySelectedIndex;
        protected TimeElapsedRecyclerViewOnScrollListener timeElapsedListener;
        /// <summary>
        /// Stored in OnPause and null until the first pause, so the first OnResume always sees a
        /// mismatch and reloads the column layout.
        /// </summary>
        protected Android.Content.Res.Orientation? lastKnownOrientation = null;
        /// <summary>
        /// Cached root view; OnCreateView only builds the screen while this is null and returns the
        /// same view on later calls.
        /// </summary>
        protected View mainView;
        /// <summary>
        /// Tracks the back-to-top button state so the show and hide animations start only on an
        /// actual change.
        /// </summary>
        bool isBackToTopShown;
        /// <summary>
        /// Fetched lazily from PlpViewManager by ScrollToTop, ScrollToPosition and SetColumnLayout;
        /// stays null if the manager returns none.
        /// </summary>
        private GridLayoutManager layoutManager;
        private string _currentSort;
        protected RecyclerView quickFilterRecyclerView;
        QuickFiltersBarAdapter quickFiltersAdapter;
        LinearLayout quickLinksContainer;
        TextViewWithCustomFont quickLinksDescription;
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator
            = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly ITinyMessengerHub _messengerHub
            = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        readonly IFeatureService _featureService
            = Ioc.Default.GetRequiredService<IFeatureService>();
        readonly ITypefaceProvider _typefaceProvider
            = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        readonly IPixelDipConverterProvider pixelDipConverter
            = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        ViewTreeObserver quickLinksHeightListener;
        /// <summary>
        /// Set when the quick links container is found in the layout; quick-link setup in
        /// OnCreateView, SetUIState and DataRefresh checks it.
        /// </summary>
        bool quickLinksIsInView = false;
        /// <summary>
        /// Set to true by SetMarginAndPaddingForQuickLinks the first time the container grows while
        /// the description is closed; nothing shown here resets it.
        /// </summary>
        bool quickLinksLoaded = false;
        readonly IAnalyticsService _analytics
            = Ioc.Default.GetRequiredService<IAnalyticsService>();
        readonly IAppValueProvider _valueProvider =
            Ioc.Default.GetRequiredService<IAppValueProvider>();
        QuickFilterOnScrollListener quickFilterOnScrollListener;
        QuickFilterTrayOnScrollListener quickFilterTrayOnScrollListener;
        SearchResultCustomOnScrollListener searchResultCustomOnScrollListener;
        readonly IControlStyleProvider _style = Ioc.Default.GetRequiredService<IControlStyleProvider>();

        /// <summary>
        /// Set at the end of OnPause so OnResume sends the search results event only on resumes
        /// that follow a pause, never on the first one.
        /// </summary>
        bool _fromPause = false;

        protected SearchResultsBaseFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        protected SearchResultsBaseFragment()
        {
        }

        private const int MaxItemsInRow = 4;
        private const int ScrollPositionToHideBranding = 8;

        /// <summary>
        /// Whether the quick links description is expanded; SetQuickLinksFeatureVisibilty resets it
        /// to false whenever it hides the description.
        /// </summary>
        bool quickLinksDescriptionOpen = false;
        /// <summary>
        /// Container height from the previous global layout pass, compared with the current height
        /// to detect growth.
        /// </summary>
        private int _quickLinksContainerHeight;
        ViewGroup _container;
        /// <summary>
        /// Static, so it is shared by all instances; IncrementImageLoadCount cycles it through 0 to
        /// 3 and OnResume resets it to 0.
        /// </summary>
        private static int imageLoadCount;
        /// <summary>
        /// Replaced on each subscribe so the previous subscription can be removed before a new one
        /// is made.
        /// </summary>
        private TinyMessageSubscriptionToken _didScrollFromXamarinFormsSubscriptionToken;
        private SearchGridLayoutManager _searchGridLayoutManager;
        /// <summary>
        /// Orientation last applied to the column layout; SetColumnLayoutIfOrientationChanged
        /// returns early while it matches the new configuration.
        /// </summary>
        private Android.Content.Res.Orientation _orientation;
        private bool _isSBC;

        /// <summary>
        /// Latching flag that can change from false to true but never back, so assigning false
        /// after true leaves it true; DataRefresh assigns it from the first result.
        /// </summary>
        public bool isSBC
        {
            get => _isSBC;
            set { if (!_isSBC && value) { _isSBC = value; } }
        }

        protected override bool IsSearchPage => true;

        /// <summary>
        /// Builds the screen only on the first call; later calls return the cached mainView
        /// untouched. Any exception during setup is caught, a ContentChurnDetectedMessage is
        /// published, and the partly built view is still returned.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _container = container;

            if (mainView == null)
            {
                PlpViewManager = Ioc.Default.Construct<PlpViewManager>();
                mainView = base.OnCreateView(inflater, container, savedInstanceState);
                try
                {
                    resultsLoadingView = mainView.FindViewById<NextLoadingSpinnerView>(Resource.Id.resultsLoadingView);
                    noRecordsText = mainView.FindViewById<TextViewWithCustomFont>(Resource.Id.noRecordsText);
                    infinateFooter = mainView.FindViewById<RelativeLayout>(Resource.Id.infinateFooter);
                    sortTextView = mainView.FindViewById<TextView>(Resource.Id.sortTextView);
                    recordCount = mainView.FindViewById<TextViewWithCustomFont>(Resource.Id.recordCount);
                    categoryTitle = mainView.FindViewById<TextViewWithCustomFont>(Resource.Id.categoryTitle);
                    _titleContainer = mainView.FindViewById<View>(Resource.Id.categoryTitleContainer);

                    var categoryLabelStyle = _style.GetStyle<LabelControlStyle>("PLPCategoryLabel");
                    var categoryTitleLayoutParams = (AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams)categoryTitle.LayoutParameters;
                    // A centred label style gives a horizontal bias of 0.5, so the title sits in
                    // the middle of the packed chain; any other alignment uses 0.0 to pin it to
                    // the start.
                    if (categoryLabelStyle.TextAlignment == Xamarin.Forms.TextAlignment.Center)
                    {
                        categoryTitleLayoutParams.HorizontalBias = 0.5f;
                    }
                    else
                    {
                        categoryTitleLayoutParams.HorizontalBias = 0.0f;
                    }
                    categoryTitleLayoutParams.HorizontalChainStyle = AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams.ChainPacked;
                    categoryTitle.LayoutParameters = categoryTitleLayoutParams;

                    // The title container is shown only for the classic PLP layout;
                    // UpdateBrandedHeader reapplies the same rule.
                    _titleContainer.Visibility = PlpViewManager.UseClassicPlp ? ViewStates.Visible : ViewStates.Gone;
                    _labelStyleApplicator.ApplyStyle(categoryTitle, "PLPCategoryLabel");
                    _labelStyleApplicator.ApplyStyle(recordCount, "PLPListTotalItemCount");
                    noRecordsText.Translate();
                    sortTextView.Translate();
                    sortTextView.SetTypeface(_typefaceProvider.LightTypeface(),
                        TypefaceStyle.Normal);
                    backToTopButton = mainView.FindViewById<ImageButton>(Resource.Id.backToTopFloatingButton);
                    backToTopButton.SetImageResource(Resource.Drawable.back_to_top_button);
                    // Starts fully transparent to match isBackToTopShown being false;
                    // ShowBackToTopEvent fades it in.
                    backToTopButton.Alpha = 0;

                    PlpViewManager.OnCreateView(mainView, this);


                    brandHeaderLogo = mainView.FindViewById<ImageView>(Resource.Id.brandHeaderLogo);

                    // Seeds the orientation that OnConfigurationChanged compares against.
                    _orientation = Resources.Configuration.Orientation;

                    // Starts with two columns; SetColumnLayout below changes the span count to the
                    // stored layout.
                    _searchGridLayoutManager = new SearchGridLayoutManager(Activity, 2, 1, false);
                    timeElapsedListener = new TimeElapsedRecyclerViewOnScrollListener(_searchGridLayoutManager, 3000, pixelDipConverter.GetPixelFromDips(600));

                    quickLinksContainer = mainView.FindViewById<LinearLayout>(Resource.Id.categoryTitleContainer);

                    // The quick links, the tray listeners, the scroll message subscription and the
                    // branded logo scroll handler are wired only when this container exists in the
                    // inflated layout.
                    if (quickLinksContainer != null)
                    {
                        quickLinksIsInView = true;

                        //Quick Links

                        quickLinksDescription = mainView.FindViewById<TextViewWithCustomFont>(Resource.Id.quickLinksDescription);
                        quickFilterRecyclerView = mainView.FindViewById<RecyclerView>(Resource.Id.quicklinksRecyclerView);
                        quickFiltersLinearLayout = mainView.FindViewById<LinearLayout>(Resource.Id.quickFiltersLinearLayout);
                        quickFilterOnScrollListener = new QuickFilterOnScrollListener();
                        quickFilterOnScrollListener.QuickLinksContainer = quickLinksContainer;
                        // Starts at zero; SetMarginAndPaddingForQuickLinks sets it to twice the
                        // measured container height on each layout pass.
                        quickFilterOnScrollListener.orginalHeight = 0;
                        PlpViewManager.AddOnScrollListener(quickFilterOnScrollListener);

                        quickFilterTrayOnScrollListener = new QuickFilterTrayOnScrollListener();
                        quickFilterTrayOnScrollListener.LinearContainer = quickFiltersLinearLayout;
                        quickFilterTrayOnScrollListener.QuickLinksContainer = quickFilterRecyclerView;
                        PlpViewManager.AddOnScrollListener(quickFilterTrayOnScrollListener);
                        _didScrollFromXamarinFormsSubscriptionToken = _messengerHub.Subscribe<ProductListScrolledMessage>(DidScrollFromXamarinFormsCollectionView);

                        searchResultCustomOnScrollListener = new SearchResultCustomOnScrollListener();
                        searchResultCustomOnScrollListener.OnScrollEvent += HideShowBrandedLogo;
                        PlpViewManager.AddOnScrollListener(searchResultCustomOnScrollListener);

                        quickLinksHeightListener = quickLinksContainer.ViewTreeObserver;

                        // A ViewTreeObserver that is no longer alive must not be used, so the
                        // layout handler is attached only to a live one.
                        if (quickLinksHeightListener.IsAlive == true)
                        {
                            quickLinksHeightListener.GlobalLayout += SetMarginAndPaddingForQuickLinks;
                        }
                    }

                    PlpViewManager.AddOnScrollListener(timeElapsedListener);
                    PlpViewManager.SetLayoutManager(_searchGridLayoutManager);

                    // The stored layout for the current orientation is loaded and waited on
                    // synchronously, so SetColumnLayout and adapter creation below see the loaded
                    // ViewModel.ColumnLayout.
                    Task.Run(async () =>
                    {
                        await ViewModel.LoadColumnLayout(Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape ? AlmeTix.Shared.Enumerations.Orientation.Landscape : AlmeTix.Shared.Enumerations.Orientation.Portrait);
                    }).Wait();
                    SetColumnLayout(ViewModel.ColumnLayout);
                    PlpViewManager.CreateAndSetAdapter(container.Context);

                    // With the SearchBanners feature on and configurable quick filters off, the
                    // horizontal quick-link list gets its layout manager; otherwise the quick-link
                    // views are hidden.
                    if (ClientSession.Current.FeatureIncluded("SearchBanners") && quickLinksIsInView == true
                        && !_valueProvider.ShowConfigurableQuickFilters)
                    {
                        InitQuickLinks();
                    }
                    else if (quickLinksIsInView == true)
                    {
                        SetQuickLinksFeatureVisibilty(false);
                    }

                    // Lets the view model pop this fragment through RemoveFragmentFromBackStack.
                    ViewModel.RemoveFromBackStack = RemoveFragmentFromBackStack;
                }
                catch (System.Exception)
                {
                    _messengerHub.PublishAsync(new ContentChurnDetectedMessage(this));
                }
            }
            return mainView;
        }

        #region Quick Link
        /// <summary>
        /// Forwards scroll messages published by the Xamarin.Forms collection view to the tray
        /// listener, so it can update from them as well as from RecyclerView scrolls.
        /// </summary>
        void DidScrollFromXamarinFormsCollectionView(ProductListScrolledMessage message)
        {
            quickFilterTrayOnScrollListener.TrayUpdate(quickFilterRecyclerView, message);
        }

        /// <summary>
        /// Hides the brand logo once the first visible item is past position 8, for example at
        /// position 9. It shows the logo again at position 8 or below, but only when the view model
        /// has a branded header.
        /// </summary>
        private void HideShowBrandedLogo(object sender, OnScrollEventArgs scrollEventArgs)
        {
            var layoutManager = (LinearLayoutManager)PlpViewManager.SearchResultsRecyclerView.GetLayoutManager();
            var firstVisibleItemPosition = layoutManager.FindFirstVisibleItemPosition();

            if (firstVisibleItemPosition > ScrollPositionToHideBranding)
            {
                if (brandHeaderLogo.Visibility != ViewStates.Gone)
                {
                    brandHeaderLogo.Visibility = ViewStates.Gone;
                }
            }
            else if (ViewModel.HasBrandedHeader)
            {
                brandHeaderLogo.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Gives the quick filter list a horizontal, non-reversed layout;
        /// SetQuickLinksRecyclerAdapter attaches the adapter later.
        /// </summary>
        void InitQuickLinks()
        {
            var layoutManager = new SmoothLinearLayoutManager(Context, LinearLayoutManager.Horizontal, false, 150f);
            quickFilterRecyclerView.SetLayoutManager(layoutManager);
        }

        /// <summary>
        /// Runs on every global layout pass of the quick links container. Example: a previous
        /// height of 0 and a new height of 120, with the description closed, sets quickLinksLoaded,
        /// sets the listener's orginalHeight to 240, and stores 120 for the next comparison.
        /// </summary>
        public void SetMarginAndPaddingForQuickLinks(object sender, EventArgs e)
        {
            if (quickLinksContainer.Height >= _quickLinksContainerHeight)
            {
                if (quickLinksContainer.Height > _quickLinksContainerHeight && quickLinksDescriptionOpen == false)
                {
                    quickLinksLoaded = true;
                }
            }

            quickFilterOnScrollListener.orginalHeight = quickLinksContainer.Height * 2;

            _quickLinksContainerHeight = quickLinksContainer.Height;
        }

        /// <summary>
        /// Also clears any vertical offset applied to the quick filters tray, along with the scroll
        /// position.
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

        /// <summary>
        /// Uses the same lazy lookup as ScrollToTop and does nothing when no layout manager is
        /// available.
        /// </summary>
        public void ScrollToPosition(int position)
        {
            if (layoutManager == null)
            {
                layoutManager = PlpViewManager.GetRecyclerViewLayoutManager();
            }

            layoutManager?.ScrollToPosition(position);
        }

        /// <summary>
        /// Builds a fresh adapter from the banner quick filters on each call, then refreshes the
        /// title, description and record count from the view model. The quick-link views are shown
        /// only when the quick filter collection is non-null.
        /// </summary>
        void SetQuickLinksRecyclerAdapter()
        {
            quickFiltersAdapter = new QuickFiltersBarAdapter(ViewModel?.Search?.SearchResults?.BannerContent?.QuickFilters);
            quickFilterRecyclerView.SetAdapter(quickFiltersAdapter);

            // Sending analytics if user clicks one of the quick filters
            quickFiltersAdapter.QuickFilterCallback = (url, quickFilter) =>
            {
                ViewModel.SendSearchBannerFirebaseEvent(quickFilter.Title, !string.IsNullOrEmpty(quickFilter.ImageUrl), true);

                // Tapping a quick filter puts the container back to zero translation and discards
                // the current results before loading the filter URL.
                quickLinksContainer.TranslationY = 0;
                ViewModel.ClearResults();

                // The continuation recomputes the filter indicator and branded header once the new
                // results have loaded; the callback itself does not wait for it.
                ViewModel.GetResultsAsync(url, false, SearchType.Undefined, SourceContextType.PLPQuickFilter, false).ContinueWith(arg =>
                {
                    UpdateFilterOptionButton();
                    UpdateBrandedHeader();
                }).ConfigureAwait(false);
            };

            // Prefers the initial keyword and falls back to the header search term when it is
            // null.
            categoryTitle.Text = ViewModel.InitialKeyword ?? ViewModel?.HeaderSearchTerm;

            quickLinksDescription.Text = ViewModel?.Search?.SearchResults?.BannerContent?.ContentText;
            recordCount.Text = ViewModel.HeaderRecordCount;

            SetQuickLinksFeatureVisibilty(ViewModel?.Search?.SearchResults?.BannerContent?.QuickFilters != null);
        }

        /// <summary>
        /// Flips the description between collapsed and expanded, painting the container white
        /// before expanding it.
        /// </summary>
        void ToggleQuickLinksDescription(object sender, EventArgs e)
        {
            if (quickLinksDescriptionOpen == true)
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
        /// Whatever the argument, the description is hidden and its open flag cleared; only the
        /// list and the tray follow the requested visibility.
        /// </summary>
        public void SetQuickLinksFeatureVisibilty(bool visibilityBool)
        {
            var visibililty = visibilityBool
                        ? ViewStates.Visible
                        : ViewStates.Gone;

            quickLinksDescriptionOpen = false;
            quickLinksDescription.Visibility = ViewStates.Gone;
            quickFilterRecyclerView.Visibility = visibililty;
            quickFiltersLinearLayout.Visibility = visibililty;
        }

        #endregion

        /// <summary>
        /// Refreshes with forceReload so quick links are hidden when the results carry no quick
        /// filters, then applies the status-driven UI and registers the property watchers.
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
            // Removes the scroll message subscription; OnResume subscribes again with a new token.
            _messengerHub.Unsubscribe<ProductListScrolledMessage>(_didScrollFromXamarinFormsSubscriptionToken);
        }

        /// <summary>
        /// Detaches every handler that OnResume attaches, so each pause and resume cycle leaves at
        /// most one of each.
        /// </summary>
        public override void OnPause()
        {
            //Unsubscribe to events
            timeElapsedListener.TimeElapsedEvent -= HideBackToTopEvent;
            timeElapsedListener.ThresholdOutEvent -= HideBackToTopEvent;
            timeElapsedListener.ThresholdInEvent -= ShowBackToTopEvent;
            _messengerHub.Unsubscribe<ProductListScrolledMessage>(_didScrollFromXamarinFormsSubscriptionToken);
            backToTopButton.Click -= BackToTopButton_Click;

            // Remembered so OnResume can tell whether the device rotated while paused.
            lastKnownOrientation = this.Resources.Configuration.Orientation;

            // Publish message to Navigation manager to clear the highlight on navigation items
            _messengerHub.PublishAsync(new NavigationHighlightMessage(department: null));
            
            base.OnPause();
            _fromPause = true;
        }

        /// <summary>
        /// Reattaches the handlers removed in OnPause and resets the shared image load counter. Any
        /// existing message subscription is removed first, so at most one stays active.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            Title = ViewModel?.SearchTitle;

            if (_didScrollFromXamarinFormsSubscriptionToken != null)
            {
                _messengerHub.Unsubscribe<ProductListScrolledMessage>(_didScrollFromXamarinFormsSubscriptionToken);
            }
            _didScrollFromXamarinFormsSubscriptionToken = _messengerHub.Subscribe<ProductListScrolledMessage>(DidScrollFromXamarinFormsCollectionView);
            imageLoadCount = 0;

            timeElapsedListener.TimeElapsedEvent += HideBackToTopEvent;
            timeElapsedListener.ThresholdOutEvent += HideBackToTopEvent;
            timeElapsedListener.ThresholdInEvent += ShowBackToTopEvent;
            backToTopButton.Click += BackToTopButton_Click;

            AddBackToTopScrollBehaviour(_container);
            // This class never assigns the behaviour itself; AddBackToTopScrollBehaviour is the
            // hook where a subclass can, hence the null checks.
            backToTopScrollingViewBehaviour?.SetLayout(backToTopButton, null, null, null, null);

            backToTopScrollingViewBehaviour?.SetLayoutOfBottomQuickFilters(quickFiltersLinearLayout, null, null, null, null);

            // On the first resume lastKnownOrientation is null, so this always runs; afterwards it
            // runs only when the orientation differs from the one saved in OnPause.
            if (lastKnownOrientation != Resources.Configuration.Orientation)
            {
                Task.Run(async () =>
                {
                    await ViewModel.LoadColumnLayout(Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape ? AlmeTix.Shared.Enumerations.Orientation.Landscape : AlmeTix.Shared.Enumerations.Orientation.Portrait);
                }).Wait();

                SetColumnLayout(ViewModel.ColumnLayout);
            }

            _messengerHub.PublishAsync(new NavigationHighlightMessage(ResultsCreatedFromDepartment));

            // Skipped on the first resume, when OnPause has not run yet.
            if (_fromPause == true)
            {
                ViewModel.SendFacebookSearchResultsEvent();
            }
        }

        /// <summary>
        /// Counts 1, 2, 3 and then wraps: the fourth call after a reset reaches 4 and sets the
        /// counter back to 0.
        /// </summary>
        public static void IncrementImageLoadCount()
        {
            imageLoadCount++;

            if (imageLoadCount >= 4)
            {
                imageLoadCount = 0;
            }
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // The tray is refreshed against the results RecyclerView only for the classic PLP
            // layout.
            if (PlpViewManager.UseClassicPlp)
            {
                quickFilterTrayOnScrollListener.TrayUpdate(PlpViewManager.SearchResultsRecyclerView);
            }

            // Adjusts the column count only if the orientation has really changed since the last
            // one applied.
            SetColumnLayoutIfOrientationChanged(newConfig);

            // Force a full redraw on rotation.
            // This sets a valid layout manager before the RecyclerView is layed out and the adapter cleans up
            // its branded header properly.
            // Without forcing a full redraw on rotation, the adapter sometimes will remove all the children views
            // and replace them with XF views, causing the branded header to disappear.
            if (PlpViewManager.UseClassicPlp && ViewModel.HasBrandedHeader)
            {
                PlpViewManager.SearchResultsRecyclerView.SetAdapter(null);
                PlpViewManager.SearchResultsRecyclerView.SetAdapter(PlpViewManager.SearchResultsAdapter);
                PlpViewManager.SearchResultsRecyclerView.SetLayoutManager(PlpViewManager.GetRecyclerViewLayoutManager());
                PlpViewManager.SearchResultsAdapter.NotifyDataSetChanged();
            }

            // Reset branded header position on orient.
            UpdateBrandedHeader();
        }

        #region Abstract Methods

        /// <summary>
        /// Maps view-model property changes to UI refreshes. SearchTitle updates the titles,
        /// SearchResults reruns DataRefresh without forcing a reload, and Status reruns SetUIState.
        /// </summary>
        public virtual void InitWatchers()
        {
            ViewModel.WatchProperty(nameof(ViewModel.SearchTitle), () =>
            {
                UpdateTitle();
            });

            ViewModel.WatchProperty(nameof(ViewModel.SearchResults), () =>
            {
                DataRefresh();
            });

            ViewModel.WatchProperty(nameof(ViewModel.Status), () =>
            {
                SetUIState();
            });
        }

        /// <summary>
        /// Requests the next page only when the search configuration has one. Unlike the sort and
        /// quick-filter paths, it does not clear existing results first, and it passes true as the
        /// second argument.
        /// </summary>
        protected virtual async void LoadMoreResults(object sender, EventArgs e)
        {
            if (ViewModel?.SearchConfig?.NextPage != null)
            {
                await ViewModel.GetResultsAsync(ViewModel.SearchConfig.NextPage.ApiUrl, true, SearchType.Undefined, SourceContextType.PLPInfiniteScroll);
            }
        }

        /// <summary>
        /// Empty hook that OnResume calls before applying the back-to-top layout; a subclass can
        /// assign backToTopScrollingViewBehaviour here.
        /// </summary>
        protected virtual void AddBackToTopScrollBehaviour(ViewGroup container)
        {
        }



        #endregion

        #region Support Methods
        /// <summary>
        /// Opens the sort dialog unless one is already pending. sortDialog is cleared only after
        /// ApplySort finishes or the dialog is cancelled, so taps during a sort reload are ignored.
        /// The dialog is preselected with the sortBySelectedIndex computed by DataRefresh.
        /// </summary>
        protected void SortButton_Click(object sender, EventArgs e)
        {
            if (sortDialog != null) return;

            HideKeyboard();
            _analytics.SendEventToFirebase("screen_element", "favourites", "PLP Sort");

            sortDialog = new SingleChoiceDialogFragment(sortByChoiceArray,
                Activity, sortBySelectedIndex, "Sort Results By".Translate(), "OK".Translate(),
                "CANCEL".Translate(), Resource.Style.DialogSort);
            sortDialog.ChoiceSelected += ApplySort;
            sortDialog.CancelSelected += SortDialog_CancelSelected;
            sortDialog.Show(FragmentManager, "sortButton");
        }

        /// <summary>
        /// Maps the chosen index back to a sort option by display name. A non-blank API URL clears
        /// and reloads the results. Without one, sale event searches fetch sorted results through
        /// the view model, and sale clearance searches re-sort locally by rerunning DataRefresh
        /// with the remembered _currentSort.
        /// </summary>
        protected virtual async void ApplySort(object sender, int choice)
        {
            PlpViewManager.SetIsBrandedResults(ViewModel.HasBrandedHeader);
            UpdateBrandedHeader();
            sortDialog.ChoiceSelected -= ApplySort;
            sortDialog.CancelSelected -= SortDialog_CancelSelected;

            // ElementAtOrDefault yields null for an out-of-range choice or a missing array, which
            // leaves sortBy null.
            var sortByChoice = sortByChoiceArray?.ElementAtOrDefault(choice);
            var sortBy = ViewModel?.SearchConfig?.SearchResultsSortBy.FirstOrDefault(x => x.DisplayName == sortByChoice);

            Dictionary<object, object> param = new Dictionary<object, object>();

            if (sortBy?.DisplayName != null)
            {
                param.Add("sort_type", sortBy.DisplayName);
            }

            // The analytics event always carries sort_box, and carries sort_type only when a
            // matching option was found.
            param.Add("sort_box", "open");
            _analytics.SendEventToFirebase("PLP", param);

            var url = sortBy?.ApiUrl;

            if (!string.IsNullOrWhiteSpace(url))
            {
                ViewModel.ClearResults();

                // The URL has changed so get the results.
                await ViewModel.GetResultsAsync(url, false, SearchType.Undefined, SourceContextType.PLPSort);
            }
            else if (ViewModel.SearchType.IsSaleEvent())
            {
                _currentSort = sortBy?.DisplayName;

                await ViewModel.GetSaleEventSortedResultsAsync(sortBy.Value);
            }
            else if (ViewModel.SearchType.IsSaleClearance() && sortBy?.DisplayName is not null)
            {
                // Sales Clearance Search page, sort is performed locally
                _currentSort = sortBy.DisplayName;

                DataRefresh();
            }

            if (sortIndicator != null)
            {
                // The first option counts as the default, so the indicator is hidden for choice 0
                // and shown for any other choice.
                sortIndicator.Visibility =
                    (choice == 0) ? ViewStates.Invisible : ViewStates.Visible;
            }

            ScrollToTop();

            // Cleared last, after the awaited reload, which is what lets SortButton_Click open a
            // dialog again.
            sortDialog = null;
        }

        /// <summary>
        /// Unhooks both dialog handlers and clears sortDialog so the button can open a new dialog;
        /// no sort is applied.
        /// </summary>
        private void SortDialog_CancelSelected(object sender, EventArgs e)
        {
            PlpViewManager.SetIsBrandedResults(ViewModel.HasBrandedHeader);
            sortDialog.ChoiceSelected -= ApplySort;
            sortDialog.CancelSelected -= SortDialog_CancelSelected;
            sortDialog = null;
        }

        /// <summary>
        /// Runs on the UI thread because it touches the button. If Activity is null after the
        /// fragment detaches, the resulting exception is swallowed.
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
                        backToTopButton.Animate().Alpha(1.0f).SetDuration(200);
                    }
                });
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Mirrors ShowBackToTopEvent with a longer 500 ms fade, and serves both the time-elapsed
        /// and the threshold-out events.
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
                        backToTopButton.Animate().Alpha(0.0f).SetDuration(500);
                    }
                });
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Scrolls to the top and hides the button at once instead of waiting for a listener event.
        /// </summary>
        protected void BackToTopButton_Click(object sender, EventArgs e)
        {
            ScrollToTop();
            HideBackToTopEvent(null, null);
        }

        /// <summary>
        /// Translates ViewModel.Status into visibility: Loading and NotDefined show the spinner,
        /// LoadedNoResults shows the empty text, and all three hide the results list. A
        /// LoadStoreFront status on a StoreFront search pops this fragment and navigates to the CMS
        /// store front instead.
        /// </summary>
        protected virtual void SetUIState()
        {
            Activity.RunOnUiThread(() =>
            {
                var showResultsLoadingView =
                    ViewModel.Status == SearchStatus.Loading || ViewModel.Status == SearchStatus.NotDefined;

                resultsLoadingView.Visibility = showResultsLoadingView ? ViewStates.Visible : ViewStates.Gone;

                if (noRecordsText != null)
                {
                    noRecordsText.Visibility = ViewModel.Status == SearchStatus.LoadedNoResults
                        ? ViewStates.Visible
                        : ViewStates.Gone;
                }

                if (ViewModel.Status == SearchStatus.LoadStoreFront && ViewModel.SearchType == SearchType.StoreFront)
                {
                    RemoveFragmentFromBackStack();
                    ViewModel.NavigateToCmsStoreFront();
                }

                PlpViewManager.SetVisibility(ViewModel.Status == SearchStatus.Loading
                                                ||
                                                ViewModel.Status == SearchStatus.NotDefined
                                                ||
                                                ViewModel.Status == SearchStatus.LoadedNoResults
                                             ? ViewStates.Gone
                                             : ViewStates.Visible);

                PlpViewManager.SetViewModel(ViewModel);

                // RecyclerView rejects adapter notifications while it is computing a layout, so
                // scrolling is stopped and the list refreshed only outside that state.
                if (!PlpViewManager.IsComputingLayout)
                {
                    PlpViewManager.StopScroll();
                    Activity.RunOnUiThread(() => PlpViewManager.SetIsBrandedResults(ViewModel.HasBrandedHeader));
                    PlpViewManager.NotifyDataSetChanged(Activity);
                }

                UpdateFilterOptionButton();
                if (ClientSession.Current.FeatureIncluded("SearchBanners"))
                {
                    if (ViewModel?.Search?.SearchResults?.BannerContent?.QuickFilters != null
                    && quickLinksIsInView == true && !_valueProvider.ShowConfigurableQuickFilters)
                    {
                        SetQuickLinksRecyclerAdapter();
                    }
                }
                
                if (ViewModel.Search?.SearchResults?.BannerContent?.BrandedResultsBanner != null)
                {
                    SetupBrandedHeader();
                }
            });

            // These calls run outside the posted block. RunOnUiThread executes at once on the UI
            // thread but queues the block from any other thread, so these may run before it.
            backToTopScrollingViewBehaviour?.SetLayout(backToTopButton, null, null, null, null);
            UpdateBrandedHeader();
            backToTopScrollingViewBehaviour?.SetLayoutOfBottomQuickFilters(quickFiltersLinearLayout, null, null, null, null);
        }

        /// <summary>
        /// Called from SetUIState only when a branded results banner is present.
        /// </summary>
        void SetupBrandedHeader()
        {
            // The height of the Branded banner is managed on the adapter.
            ViewModel.UpdateBrandedHeaderHeight(225);
        }

        /// <summary>
        /// Example for a phone turning to landscape: OneColumn becomes TwoColumn and TwoColumn
        /// becomes ThreeColumn, and the else-if limits this to one step per call. On a tablet the
        /// result is then overridden to FourColumn in landscape and ThreeColumn in portrait. Back
        /// in portrait on a phone, TwoColumn returns to OneColumn and ThreeColumn to TwoColumn; any
        /// other layout is left unchanged.
        /// </summary>
        void SetColumnLayoutIfOrientationChanged(Configuration newConfig)
        {
            if (_orientation == newConfig.Orientation)
            {
                return;
            }

            _orientation = newConfig.Orientation;

            if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                if (ViewModel.ColumnLayout == SearchResultsColumnLayout.OneColumn)
                {
                    SetColumnLayout(SearchResultsColumnLayout.TwoColumn);
                }
                else if (ViewModel.ColumnLayout == SearchResultsColumnLayout.TwoColumn)
                {
                    SetColumnLayout(SearchResultsColumnLayout.ThreeColumn);
                }

                if (DeviceDetail.Current.Device.IsTabletDevice)
                {
                    SetColumnLayout(SearchResultsColumnLayout.FourColumn);
                }

            }
            else if (newConfig.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                if (ViewModel.ColumnLayout == SearchResultsColumnLayout.TwoColumn)
                {
                    SetColumnLayout(SearchResultsColumnLayout.OneColumn);
                }
                else if (ViewModel.ColumnLayout == SearchResultsColumnLayout.ThreeColumn)
                {
                    SetColumnLayout(SearchResultsColumnLayout.TwoColumn);
                }

                if (DeviceDetail.Current.Device.IsTabletDevice)
                {
                    SetColumnLayout(SearchResultsColumnLayout.ThreeColumn);
                }
            }
        }

        /// <summary>
        /// Runs only when the filter indicator exists and the view model has at least one filter; a
        /// null filter list compares as not greater than zero and skips everything.
        /// </summary>
        public void UpdateFilterOptionButton()
        {
            if (filterIndicator != null)
            {
                if (ViewModel?.SearchFilters?.Count() > 0)
                {

                    // Price counts as selected when its options contain a value of "from" or "to"
                    // after lowercasing.
                    var price = ViewModel.SearchFilters.FirstOrDefault(x => x.Name.ToLower() == "price");
                    var priceIsSelected = price?.FilterOptions?.Any(o => o.Value.ToLower() == "from")
                                                    == true
                                          || price?.FilterOptions?.Any(o => o.Value.ToLower() == "to")
                                                     == true;

                    // Any filter with at least one option whose Selected is non-null counts as an
                    // active filter.
                    var search = ViewModel.SearchFilters.FirstOrDefault(filter =>
                                      filter.FilterOptions.FirstOrDefault(o => o.Selected != null)
                                          != null);

                    var isSorting = ViewModel.SearchConfig?.SearchResultsSortBy
                                       ?.Any(sortOption => sortOption.IsSelected)
                                    == true;

                    filterIndicator.Visibility = search != null || priceIsSelected
                                                     ? ViewStates.Visible
                                                     : ViewStates.Invisible;

                    // Quick links are shown only for keyword searches that are not sale clearance,
                    // with the SearchBanners feature on, configurable quick filters off and at
                    // least one quick filter.
                    if (ViewModel?.Search?.SearchResults?.BannerContent?.QuickFilters?.Count > 0
                        && ClientSession.Current.FeatureIncluded("SearchBanners")
                        && ViewModel.SearchType == SearchType.Keyword && !ViewModel.SearchType.IsSaleClearance()
                        && !_valueProvider.ShowConfigurableQuickFilters
                        )
                    {
                        SetQuickLinksFeatureVisibilty(true);
                    }
                    else
                    {
                        SetQuickLinksFeatureVisibilty(false);
                    }

                    UpdateBrandedHeader();

                    // A cell is highlighted when its full filter name has a selected option; the
                    // all-filters cell is highlighted when any filter, price or sort is active.
                    // Example: with only a sort selected, just the all-filters cell gets the
                    // selected border.
                    var filterSet = ViewModel.SearchFilters.Where(filter => filter.FilterOptions.Any(option => option.Selected != null)).Select(filter => filter.Name).ToHashSet();
                    foreach (HorizontalFilterCell horizontalFilterCell in HorizontalFilterCells)
                    {
                        if (filterSet.Contains(horizontalFilterCell.FullFilterName) ||
                            (horizontalFilterCell.IsAllFilters && (search != null || priceIsSelected || isSorting)))
                        {
                            horizontalFilterCell.SetBackground(ContextCompat.GetDrawable(Context, Resource.Drawable.filter_border_selected));
                            horizontalFilterCell.Selected = true;
                        }
                        else
                        {
                            horizontalFilterCell.SetBackground(ContextCompat.GetDrawable(Context, Resource.Drawable.filter_border));
                            horizontalFilterCell.Selected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without SearchConfig or a branded header, the logo is hidden and the title container
        /// follows the classic PLP flag. With a branded header, the quick links container is hidden
        /// and the banner image loads into the logo. The image is capped at screen width by 900 dp,
        /// because AtMost downsampling never scales it above the override size.
        /// </summary>
        void UpdateBrandedHeader()
        {
            if (ViewModel.SearchConfig != null)
            {
                // Keeps the header item's column span in step with whether the results are
                // branded.
                _searchGridLayoutManager.UpdateHeaderColumnSpanSize(ViewModel.HasBrandedHeader);

                if (ViewModel.HasBrandedHeader)
                {
                    quickLinksContainer.Visibility = ViewStates.Gone;
                    brandHeaderLogo.Visibility = ViewStates.Visible;

                    var listener = new BrandedAdapterGlideRequestListener(PlpViewManager, ViewModel);

                    // Decide what image to show based on tablet or portrait/landscape
                    // show appropriate iamge.
                    var imageUrl = GetImageUrl();

                    int heightInDp = 900;

                    Glide.With(Activity)
                        .Load(imageUrl)
                        .Listener(listener)
                        .Override(Context.Resources.DisplayMetrics.WidthPixels, pixelDipConverter.GetPixelFromDips(heightInDp))
                        .Downsample(Bumptech.Glide.Load.Resource.Bitmap.DownsampleStrategy.AtMost)
                        .Into(brandHeaderLogo);
                }
                else
                {
                    brandHeaderLogo.Visibility = ViewStates.Gone;
                    _titleContainer.Visibility = PlpViewManager.UseClassicPlp ? ViewStates.Visible : ViewStates.Gone;
                }
            }
            else
            {
                brandHeaderLogo.Visibility = ViewStates.Gone;
                _titleContainer.Visibility = PlpViewManager.UseClassicPlp ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Tablets and landscape use the first generic banner's landscape image, and phones in
        /// portrait use its portrait image; any missing link in the chain yields null.
        /// </summary>
        private string GetImageUrl()
        {
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape
               || DeviceDetail.Current.Device.IsTabletDevice)
            {
                return ViewModel.Search?.SearchResults?.BannerContent?.BrandedResultsBanner?.GenericBanner?.FirstOrDefault()?.LandscapeImageUrl;
            }

            return ViewModel.Search?.SearchResults?.BannerContent?.BrandedResultsBanner?.GenericBanner?.FirstOrDefault()?.PortraitImageUrl;
        }

        /// <summary>
        /// Recomputes header, sort and quick-link state from the view model on the UI thread.
        /// forceReload matters only when quick links are enabled but no quick filters are present,
        /// and then it hides them.
        /// </summary>
        protected virtual void DataRefresh(bool forceReload = false)
        {
            Activity.RunOnUiThread(() =>
            {
                // Results count as isSBC when the first item of the first group is a StoreFront
                // result; the latching setter keeps the flag true after that.
                isSBC = ViewModel.SearchResults?.ElementAtOrDefault(0)?.items?.ElementAtOrDefault(0)?.SearchType == SearchType.StoreFront;
                if (isSBC)
                {
                    // For isSBC results the toolbar is collapsed to zero size, and the quick links
                    // container loses its top margin to close the gap.
                    toolbar.Visibility = ViewStates.Gone;
                    toolbar.LayoutParameters = new RelativeLayout.LayoutParams(0, 0);
                    var qlMargin = (ViewGroup.MarginLayoutParams)quickLinksContainer.LayoutParameters;
                    qlMargin.SetMargins(qlMargin.LeftMargin, 0, qlMargin.RightMargin, qlMargin.BottomMargin);
                }
                if (ClientSession.Current.FeatureIncluded("SearchBanners") && quickLinksIsInView == true
                    && !_valueProvider.ShowConfigurableQuickFilters)
                {
                    if (ViewModel?.Search?.SearchResults?.BannerContent?.QuickFilters != null)
                    {
                        SetQuickLinksRecyclerAdapter();
                    }
                    else if (forceReload)
                    {
                        SetQuickLinksFeatureVisibilty(false);
                    }
                }

                if (ViewModel?.Search != null || ViewModel?.SearchFilters != null)
                {
                    UpdateTitle();
                    // For isSBC results this shows the first group's item count, for example "12
                    // Items" for twelve items; otherwise it shows the view model's header count
                    // text.
                    recordCount.Text = isSBC ? $"{ViewModel.SearchResults[0]?.items?.Count.ToString()} Items"
                                                : ViewModel?.HeaderRecordCount;

                    sortByChoiceArray = ViewModel?.SearchConfig?.SearchResultsSortBy?.Select(x => x.DisplayName).ToArray();

                    if (sortByChoiceArray != null)
                    {
                        // On sale pages the remembered _currentSort is written back into the
                        // options: the matching option gets "true" and every other option gets
                        // null, so the selected index below follows the last local sort.
                        if (ViewModel.SearchType.IsSaleClearance() || ViewModel.SearchType.IsSaleEvent())
                        {
                            if (_currentSort != null)
                            {
                                foreach (var item in ViewModel?.SearchConfig?.SearchResultsSortBy)
                                {
                                    if (item.DisplayName == _currentSort)
                                    {
                                        item.Selected = "true";
                                    }
                                    else
                                    {
                                        item.Selected = null;
                                    }
                                }
                            }
                        }

                        sortBySelectedDisplayName = ViewModel?.SearchConfig?.SearchResultsSortBy?.FirstOrDefault(x => (x?.Selected?.ToLower()?.Equals("true") == true))?.DisplayName;
                        // IndexOf returns -1 when no option is selected or when its name is not in
                        // the array.
                        sortBySelectedIndex = System.Array.IndexOf(sortByChoiceArray, sortBySelectedDisplayName);
                    }
                }
                else
                {
                    // With neither a search nor filters, the header texts are blanked and the sort
                    // state is reset to index 0.
                    if (categoryTitle != null)
                    {
                        categoryTitle.Text = "";
                    }

                    recordCount.Text = "";
                    sortByChoiceArray = null;
                    sortBySelectedDisplayName = null;
                    sortBySelectedIndex = 0;
                }
            });
        }

        /// <summary>
        /// Keeps the in-page category title and the toolbar's PLP title on the same SearchTitle.
        /// </summary>
        private void UpdateTitle()
        {
            if (categoryTitle != null)
            {
                categoryTitle.Text = ViewModel?.SearchTitle;
            }

            ToolbarController?.SetPlpTitle(ViewModel?.SearchTitle, true);
        }

        /// <summary>
        /// Stores the layout on the view model and uses its numeric value as the span count of both
        /// layout managers. It then saves the layout for the current orientation with a blocking
        /// wait, updates the footer and refreshes the list. The grid manager is resized only once
        /// SearchConfig exists, together with the branded header span.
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

            if (ViewModel.SearchConfig != null)
            {
                _searchGridLayoutManager.SpanCount = (int)columnLayout;
                _searchGridLayoutManager.UpdateHeaderColumnSpanSize(ViewModel.HasBrandedHeader);
            }

            Task.Run(async () =>
            {
                await ViewModel.SaveColumnLayout(Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape ? AlmeTix.Shared.Enumerations.Orientation.Landscape : AlmeTix.Shared.Enumerations.Orientation.Portrait);
            }).Wait();

            PlpViewManager.UpdateFooter(Context, ViewModel, pixelDipConverter, columnLayout);
            PlpViewManager.NotifyDataSetChanged(Activity);
        }

        /// <summary>
        /// Pops the top back stack entry; it is handed to the view model in OnCreateView and called
        /// by SetUIState for store front results.
        /// </summary>
        protected virtual void RemoveFragmentFromBackStack()
        {
            Activity?.SupportFragmentManager?.PopBackStack();
        }

        /// <summary>
        /// DismissAllowingStateLoss lets the dialog close even after the activity state has been
        /// saved; any exception thrown here is swallowed.
        /// </summary>
        public override void DismissActiveDialogue()
        {
            try
            {
                sortDialog?.DismissAllowingStateLoss();
            }
            catch (System.Exception)
            {

            }
        }

        #endregion
    }
}
