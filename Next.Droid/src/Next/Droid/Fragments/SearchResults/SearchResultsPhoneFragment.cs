/*
 * Shows search results on a phone layout, with a sort and filter toolbar, a row of horizontal
 * filter cells and, for sale and clearance searches, a keyword box. OnCreate builds the tabbed
 * filters fragment with ApplyFilter as its callback and watches the view model's SearchFilters so
 * that LoadHorizontalFilters decides between the filter row and the toolbar. OnCreateView builds
 * and styles the view only once and keeps it, while the keyword handlers are attached there and
 * removed in OnDestroyView. OnResume and OnPause attach and detach the button and focus handlers
 * in pairs, and OnResume also sends the pixel tracking. Keyword searches store the text in
 * ViewModel.InitialKeyword and put it in place of "*" in CurrentApiUrl before reloading.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Transitions;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using TelmeZo;
using TelmeZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using TinyMessenger;
using AlmeTix.Android;
using AlmeTix.Android.AndroidInterfaceImplementations;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Extensions;
using static AlmeTix.Shared.Helpers.Numerics;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.SearchResults
{
    public class SearchResultsPhoneFragment : SearchResultsBaseFragment
    {
        //Protected for instrumented test purpose.    
        protected View SearchResultsView;
        /// <summary>
        /// Services are resolved while the fields are initialised, so the container must be set up
        /// before the fragment is constructed, because GetRequiredService throws for an
        /// unregistered type.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        /// <summary>
        /// The feature service is wrapped in Lazy, so it is resolved on the first .Value access in
        /// OnCreate, OnResume or OnPause, not at construction.
        /// </summary>
        private readonly Lazy<IFeatureService> _featureService = Ioc.Default.GetRequiredService<Lazy<IFeatureService>>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IRealtimePersonalisationService _realtimePersonalisationService = Ioc.Default.GetRequiredService<IRealtimePersonalisationService>();
        /// <summary>
        /// Assigned in the parameterless constructor rather than at declaration like the services
        /// above.
        /// </summary>
        private readonly IAnalyticsService _analyticsService;
        private TabbedFiltersFragment _tabbedFiltersFragment;
        /// <summary>
        /// Holds the subscription made in OnCreateView when a favourites feature is active; OnStop
        /// uses it to unsubscribe.
        /// </summary>
        private TinyMessageSubscriptionToken _updateShoppingListMessageToken;

        private bool _filtersViewOpened = false;

        private RelativeLayout _searchKeywordView;
        private ImageView _searchKeywordSearchIcon;
        private ImageView _searchKeywordClearTextIcon;
        private EditText _searchKeywordEditText;
        /// <summary>
        /// Set in OnCreate from the search type, and read by Queueable together with the app's
        /// QueueOnSalePage value.
        /// </summary>
        private bool _isSaleMode;

        /// <summary>
        /// The fragment name identifier.
        /// </summary>
        /// <value>The fragment name identifier.</value>
        public override string FragmentNameIdentifier => "SearchResultsPhoneFragment";

        /// <summary>
        /// Gets the layout resource.
        /// </summary>
        /// <value>The layout resource.</value>
        protected override int LayoutResource => Resource.Layout.search_results_view_phone;

        /// <summary>
        /// Gets a value indicating whether this instance is queueable.
        /// </summary>
        /// <value><c>true</c> if this instance is queueable; otherwise, <c>false</c>.</value>
        public override bool Queueable => _isSaleMode && _valueProvider.QueueOnSalePage;
        public override bool QueueIsDismissible => true;

        /// <summary>
        /// Gets a value indicating whether this instance is root page.
        /// </summary>
        /// <value><c>true</c> if this instance is root page; otherwise, <c>false</c>.</value>
        public override bool IsRootPage => false;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public override string Title
        {
            // The title has no storage of its own: reading and writing it go straight through
            // ViewModel.SearchTitle.
            get => ViewModel.SearchTitle;
            protected set
            {
                ViewModel.SearchTitle = value;
            }
        }

        /// <summary>
        /// JNI handle constructor used by the Xamarin runtime when it wraps an existing Java
        /// instance; it only passes the handle to the base class.
        /// </summary>
        protected SearchResultsPhoneFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Next.Droid.Fragments.SearchResults.SearchResultsPhoneFragment"/> class.
        /// </summary>
        public SearchResultsPhoneFragment() : base()
        {
            // The slide animation resource is set at construction, so it is in place before any
            // lifecycle method runs.
            AnimationResource = Resource.Animation.right_slide_in_exit_left_slide_out;
            _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        }

        /// <summary>
        /// Raises the create event.
        /// </summary>
        /// <param name="savedInstanceState">Bundle.</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            // Started here and stopped at the end of OnResume, so the timer covers creation
            // through the first resume.
            _loggingProvider.StartTimerAction("Timer.Plp.SofaPlp.FullyLoaded");
            if (_featureService.Value.IsFeatureActive("CustomAnimations"))
                ExitTransition = TransitionInflater.From(Context).InflateTransition(Resource.Transition.right_slide_in_exit_left_slide_out); ;

            base.OnCreate(savedInstanceState);
            // A new filters fragment is created on each OnCreate, and its ApplyFilter callback is
            // the way filter choices come back to this screen.
            _tabbedFiltersFragment = new TabbedFiltersFragment(ApplyFilter);
            // True only when the initial department's code equals "ss" in any letter case; with a
            // null department or code the ?. chain gives null, and null == true is false, so
            // navigation stays visible.
            HidePrimaryNavigation = ViewModel.InitialDepartment?.DepartmentCode?.Equals("ss", System.StringComparison.OrdinalIgnoreCase) == true;
            _isSaleMode = ViewModel.SearchType.IsClearance();
            // Watched here and unwatched in OnDestroy, so it stays in place across a stop and
            // restart without a new OnCreate.
            ViewModel.WatchProperty(nameof(ViewModel.SearchFilters), LoadHorizontalFilters);
        }

        /// <summary>
        /// Callback from the tabbed filters fragment. Results are cleared before the reload, so the
        /// list does not show old items while the new query runs.
        /// </summary>
        private void ApplyFilter(string apiUrl, bool excludeResults)
        {
            ViewModel.ClearResults();
            // Reassigns SearchFilters to itself; where its setter notifies watchers, this lets the
            // watcher set up in OnCreate rebuild the horizontal filters.
            ViewModel.SearchFilters = ViewModel.SearchFilters;
            UpdateFilterOptionButton();
            // AndroidX queues PopBackStack rather than running it at once, so the scroll and the
            // reload start while the pop is still pending.
            Activity.SupportFragmentManager.PopBackStack();
            ScrollToTop();
            // The load runs without being awaited, with "ApplyFilter" passed along as its label.
            ViewModel.GetResultsAsync(apiUrl, excludeResults).FireAndForget(null, "ApplyFilter");
        }

        /// <summary>
        /// Raises the create view event.
        /// </summary>
        /// <param name="inflater">Inflater.</param>
        /// <param name="container">Container.</param>
        /// <param name="savedInstanceState">Saved instance state.</param>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // The view is built once and kept in SearchResultsView; when the fragment's view is
            // created again, the finds, styling and behaviour set-up in this block are skipped and
            // the kept view is returned.
            if (SearchResultsView == null)
            {
                SearchResultsView = base.OnCreateView(inflater, container, savedInstanceState);

                toolbar = SearchResultsView.FindViewById<ConstraintLayout>(Resource.Id.toolbarLayout);
                sortBackground = SearchResultsView.FindViewById<ImageView>(Resource.Id.sortButton);
                sortTextView = SearchResultsView.FindViewById<TextView>(Resource.Id.sortTextView);
                sortIndicator = SearchResultsView.FindViewById<ImageView>(Resource.Id.sortIndicator);
                filterBackground = SearchResultsView.FindViewById<ImageView>(Resource.Id.filtersButton);
                filterTextView = SearchResultsView.FindViewById<TextView>(Resource.Id.filterTextView);
                filterIndicator = SearchResultsView.FindViewById<ImageView>(Resource.Id.filterIndicator);

                // Passing 0 for all four sides removes every compound drawable from both labels.
                if (_valueProvider.ShouldHidePLPFilterImage)
                {
                    sortTextView.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
                    filterTextView.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
                }

                // Each button image takes its label's text as its content description, and the
                // label is hidden from accessibility, so a screen reader announces each control
                // once.
                sortBackground.ContentDescription = sortTextView.Text;
                sortTextView.ImportantForAccessibility = ImportantForAccessibility.No;
                // The filter label is translated before its text is copied into the description;
                // in the other order the description would keep the untranslated text.
                filterTextView.Translate();
                filterBackground.ContentDescription = filterTextView.Text;
                filterTextView.ImportantForAccessibility = ImportantForAccessibility.No;

                _labelStyleApplicator.ApplyStyle(filterTextView, "PLPSortFilterLabel");
                _labelStyleApplicator.ApplyStyle(sortTextView, "PLPSortFilterLabel");
                toolbar.SetBackgroundResource(Resource.Color.pale_yellow);
                // The toolbar starts hidden; LoadHorizontalFilters later shows it or keeps it
                // hidden, depending on the filters.
                toolbar.Visibility = ViewStates.Gone;

                if (isSBC)
                {
                    toolbar.Visibility = ViewStates.Gone;
                }

                AddBackToTopScrollBehaviour(container);
            }

            // This runs on every OnCreateView, outside the build-once block, while OnStop is where
            // the token is unsubscribed.
            if (_featureService.Value.IsAnyFavouritesFeatureActive())
            {
                _updateShoppingListMessageToken = _messageHub.Subscribe<ShoppingListUpdatedMessage>(ShoppingListUpdatedFromFLP);
            }

            // These lookups run every time because the handlers below are attached here and
            // removed again in OnDestroyView.
            _searchKeywordView = SearchResultsView.FindViewById<RelativeLayout>(Resource.Id.searchInputView);

            _searchKeywordSearchIcon = SearchResultsView.FindViewById<ImageView>(Resource.Id.searchIcon);
            _searchKeywordClearTextIcon = SearchResultsView.FindViewById<ImageView>(Resource.Id.clearIcon);
            _searchKeywordEditText = SearchResultsView.FindViewById<EditText>(Resource.Id.searchText);

            _searchKeywordSearchIcon.SetImageResource(Resource.Drawable.search_input_search_icon);
            _searchKeywordClearTextIcon.SetImageResource(Resource.Drawable.empty_check_icon);

            _searchKeywordEditText.TextChanged += KeywordEditText_Changed;
            _searchKeywordEditText.EditorAction += KeywordEditText_EditorAction;
            _searchKeywordClearTextIcon.Click += KeywordClearTextIcon_Click;

            _searchKeywordEditText.Hint = _translationProvider.Translate("Search by Keyword");

            // default to hidden, show as appropriate
            _searchKeywordView.Visibility = ViewModel.IsSaleClearance() ? ViewStates.Visible : ViewStates.Gone;

            return SearchResultsView;
        }

        /// <summary>
        /// Removing the keyword handlers keeps them from piling up, because the same kept view is
        /// handed back on the next OnCreateView, where they are attached again.
        /// </summary>
        public override void OnDestroyView()
        {
            _searchKeywordEditText.TextChanged -= KeywordEditText_Changed;
            _searchKeywordEditText.EditorAction -= KeywordEditText_EditorAction;
            _searchKeywordClearTextIcon.Click -= KeywordClearTextIcon_Click;

            base.OnDestroyView();
        }

        /// <summary>
        /// Raises the resume event.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            // Fades the toolbar back in, matching the fade to zero in OnPause when the same
            // feature is active.
            if (_featureService.Value.IsFeatureActive("CustomAnimations"))
                toolbar.Animate().Alpha(1).SetDuration(375);

            if (_searchKeywordView.Visibility == ViewStates.Visible)
                _searchKeywordView.Animate().Alpha(1).SetDuration(375);

            // Attached on every resume and removed on every pause, so each handler is attached
            // only once at a time and taps do nothing while paused.
            sortBackground.Click += SortButton_Click;
            filterBackground.Click += FilterButton_Click;

            // Gaining focus clears the keyword field through ResetKeywordEntry, so each new entry
            // starts from empty text and the "*" keyword.
            _searchKeywordEditText.FocusChange += SearchResultsView_FocusChange;

            ToolbarController?.ToggleToolbarScrolling(true);
            (Activity as StartPhoneActivity)?.ToggleToolbarScrolling(true);

            // The retrieval is started but not awaited, so the resume is not held up by it.
            _realtimePersonalisationService.RetrieveMasIdAsync().FireAndForget();


            // For brand searches the pixel uses the search title as the term, or an empty string
            // when there is no title.
            if (ViewModel.SearchType == SearchType.BrandsAZ)
            {
                var searchTerm = !string.IsNullOrEmpty(ViewModel.SearchTitle) ? ViewModel.SearchTitle : string.Empty;
                var data = new PixelTrackData(PixelTrackType.PlpPage, true, searchTerm, PixelTrackType.PlpPage.ToString()) { SearchTerm = searchTerm ?? string.Empty };
                _analyticsService.PixelSearchTrack(data);
            }

            if (ViewModel.SearchType == SearchType.Category)
            {
                // A category pixel is sent only when there is a current API URL and an initial
                // department; otherwise the plain listing-page pixel is sent, built as in the
                // branch above.
                if (!string.IsNullOrEmpty(ViewModel.CurrentApiUrl) && ViewModel.InitialDepartment != null)
                {
                    SendCategoryPixelTrack(ViewModel.InitialUrl, ViewModel.InitialDepartment);
                }
                else
                {
                    var searchTerm = !string.IsNullOrEmpty(ViewModel.SearchTitle) ? ViewModel.SearchTitle : string.Empty;
                    var data = new PixelTrackData(PixelTrackType.PlpPage, true, searchTerm, PixelTrackType.PlpPage.ToString()) { SearchTerm = searchTerm ?? string.Empty };
                    _analyticsService.PixelSearchTrack(data);
                }
            }

            ViewModel.SendScreenViewEvent();
            HideKeyboard();
            // Closes the timer started in OnCreate.
            _loggingProvider.StopTimerAction("Timer.Plp.SofaPlp.FullyLoaded");
        }

        /// <summary>
        /// Builds the category pixel in steps, each helper taking the result of the one before:
        /// trimmed URL, then title, then category, then name, then ID. The department URL loses its
        /// leading and trailing slashes, so "/men/" becomes "men", and a null department or URL
        /// gives an empty string.
        /// </summary>
        private void SendCategoryPixelTrack(string searchCategoryUrl, Department currentDepartment)
        {
            var trimmedCategoryURL = PixelSearchTrackHelper.GetTrimmedCategoryURLForPixelTrack(searchCategoryUrl);
            var categoryTitle = PixelSearchTrackHelper.GetCategoryTitleForPixelTrack(trimmedCategoryURL);
            var category = PixelSearchTrackHelper.GetCategoryForPixelTrack(trimmedCategoryURL, categoryTitle);
            var departmentUrlWithoutSlashes = currentDepartment?.Url?.TrimStart('/')?.TrimEnd('/') ?? string.Empty;
            var categoryName = PixelSearchTrackHelper.GetCategoryNameForPixelTrack(searchCategoryUrl, departmentUrlWithoutSlashes, category);
            var categoryId = PixelSearchTrackHelper.GetCategoryIDForPixelTrack(categoryName);
            var data = new PixelTrackData(PixelTrackType.CategoryPage, true, category, categoryTitle) { Category = categoryName, CategoryID = categoryId };
            _analyticsService.PixelSearchTrack(data);
        }

        /// <summary>
        /// Raises the pause event.
        /// </summary>
        public override void OnPause()
        {
            // Mirrors OnResume: the toolbar and a visible keyword bar fade to zero alpha while
            // paused.
            if (_featureService.Value.IsFeatureActive("CustomAnimations"))
                toolbar.Animate().Alpha(0);

            if (_searchKeywordView.Visibility == ViewStates.Visible)
                _searchKeywordView.Animate().Alpha(0);

            //Hide the keyboard if visible
            HideKeyboard();

            sortBackground.Click -= SortButton_Click;
            filterBackground.Click -= FilterButton_Click;

            _searchKeywordEditText.FocusChange -= SearchResultsView_FocusChange;

            base.OnPause();
        }

        /// <summary>
        /// Raises the stop event.
        /// </summary>
        public override void OnStop()
        {
            // Unsubscribes from shopping list updates only when a subscription was made in
            // OnCreateView.
            base.OnStop();
            if (_updateShoppingListMessageToken != null)
            {
                _messageHub.Unsubscribe<ShoppingListUpdatedMessage>(_updateShoppingListMessageToken);
            }
        }

        public override void OnDestroy()
        {
            // The same method group is passed as in OnCreate, so the watcher registered there is
            // the one removed.
            ViewModel.UnwatchProperty(nameof(ViewModel.SearchFilters), LoadHorizontalFilters);
            base.OnDestroy();
        }

        /// <summary>
        /// Raises the configuration changed event.
        /// </summary>
        /// <param name="newConfig">New config.</param>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Adds the back to top scroll behaviour.
        /// </summary>
        /// <param name="container">Container.</param>
        protected override void AddBackToTopScrollBehaviour(ViewGroup container)
        {
            // Only creates the back-to-top behaviour; the container argument is not used here.
            backToTopScrollingViewBehaviour = new SearchResultsBackToTopScrollingViewBehaviour();
        }

        /// <summary>
        /// Filters the button click (sort and filter).
        /// </summary>
        private void FilterButton_Click(object sender, EventArgs e)
        {
            // HideKeyboard also clears focus from the keyword field.
            HideKeyboard();
            if (!_filtersViewOpened)
                _filtersViewOpened = true;
            // The filters view model is loaded from this screen's view model on each click, so it
            // reflects the current search.
            _tabbedFiltersFragment.ViewModel.LoadData(ViewModel);
            // A horizontal cell other than "All" preselects its filter by full name; the All cell
            // and the toolbar button leave SelectedFilter as it was.
            if (sender is HorizontalFilterCell clicked && !clicked.IsAllFilters) _tabbedFiltersFragment.SelectedFilter = clicked.FullFilterName;
            // Navigates only when no fragment carries the tag and the flag is unset. Navigate's
            // result decides the flag: a result above zero sets it, while a null activity gives a
            // null result, and null > 0 is false, so a later tap tries again.
            if (ParentFragmentManager.FindFragmentByTag(nameof(TabbedFiltersFragment)) == null && !_tabbedFiltersFragment.IsFragmentAdded)
            {
                var posted = (Activity as StartBaseActivity)?.Navigate(_tabbedFiltersFragment, true, false, nameof(TabbedFiltersFragment));
                _tabbedFiltersFragment.IsFragmentAdded = posted > 0;
            }

            _analyticsService.SendEventToFirebase("screen_element", "screen_element", "PLP Filter");
        }

        private void ShoppingListUpdatedFromFLP(ShoppingListUpdatedMessage message)
        {
            // Only updates that come from the favourites context refresh the product list.
            if (message.Context == SourceContextType.Favourites)
            {
                PlpViewManager.NotifyDataSetChanged(Activity);
            }
        }

        /// <summary>
        /// Shows the clear icon and black text when the first character is typed. When the text
        /// becomes empty while the icon shows, it hides the icon and resets the keyword to "*".
        /// Setting the text to "" raises this handler again, but with the icon now gone neither
        /// branch matches.
        /// </summary>
        private void KeywordEditText_Changed(object sender, EventArgs e)
        {
            if (_searchKeywordEditText.Text.Length > 0 && _searchKeywordClearTextIcon.Visibility != ViewStates.Visible)
            {
                _searchKeywordClearTextIcon.Visibility = ViewStates.Visible;
                _searchKeywordEditText.SetTextColor(Color.Black);
            }
            else if (_searchKeywordEditText.Text.Length < 1 && _searchKeywordClearTextIcon.Visibility == ViewStates.Visible)
            {
                _searchKeywordClearTextIcon.Visibility = ViewStates.Gone;
                _searchKeywordEditText.Text = "";
                ViewModel.InitialKeyword = "*";
            }
        }

        private void KeywordEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Left unhandled unless the search branch runs, so other editor actions keep their
            // default behaviour.
            e.Handled = false;

            // Accepts either the keyboard's search action or a hardware Enter key press (key down
            // only).
            if (e.ActionId == ImeAction.Search ||
                (e.Event?.KeyCode == Keycode.Enter && e.Event?.Action == KeyEventActions.Down))
            {
                HideKeyboard();

                // Counts as a reload whenever a keyword was already set, the "*" placeholder
                // included; this is passed as keywordOverride.
                var isReload = !ViewModel.InitialKeyword.IsNullOrEmpty();

                var searchCriteriaWithoutAmpersand = ReplaceAmpersandInKeyword(_searchKeywordEditText.Text);
                // Empty input falls back to "*", so the URL placeholder is put back unchanged.
                ViewModel.InitialKeyword = string.IsNullOrEmpty(searchCriteriaWithoutAmpersand) ? "*" : searchCriteriaWithoutAmpersand;
                ViewModel.ClearResults();
                // Each "*" in CurrentApiUrl is replaced with the keyword, so a URL part "q=*" with
                // the keyword "sofa" becomes "q=sofa". The load task is not awaited.
                ViewModel.GetResultsAsync(ViewModel.CurrentApiUrl.Replace("*", ViewModel.InitialKeyword), keywordOverride: isReload).ConfigureAwait(false);

                e.Handled = true;
            }
        }

        private void KeywordClearTextIcon_Click(object sender, EventArgs e)
        {
            ResetKeywordEntry();
        }

        private void SearchResultsView_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
                ResetKeywordEntry();
        }

        /// <summary>
        /// Restores "*", the placeholder that the editor action replaces in CurrentApiUrl.
        /// </summary>
        private void ResetKeywordEntry()
        {
            _searchKeywordEditText.Text = "";
            ViewModel.InitialKeyword = "*";
        }

        public override void HideKeyboard()
        {
            base.HideKeyboard();

            // The ?. lets this run before OnCreateView has found the keyword field.
            _searchKeywordEditText?.ClearFocus();
        }

        /// <summary>
        /// Replaces '&' with 'and' only if the client's country code contains 'gb'
        /// </summary>
        /// <param name="keyword">Search Criteria</param>
        /// <returns></returns>
        private string ReplaceAmpersandInKeyword(string keyword)
        {
            // The country code check is a substring match in any letter case. Replacement adds no
            // spaces, so "bed & bath" becomes "bed and bath" but "a&b" becomes "aandb".
            if (!string.IsNullOrEmpty(keyword) && keyword.Contains('&')
                && _clientSession.Country.CountryCode.Contains("gb", System.StringComparison.OrdinalIgnoreCase))
                keyword = keyword.Replace("&", "and");

            return keyword;
        }

        /// <summary>
        /// Reads indices 0 to 2, so the list needs at least three entries, which
        /// LoadHorizontalFilters checks. The row holds three filter cells plus an "All" cell, four
        /// in total.
        /// </summary>
        private void ShowHorizontalFilters(List<SearchFilter> nonStockFilters)
        {
            var linearLayout = SearchResultsView.FindViewById<LinearLayout>(Resource.Id.horizontalFilterLinearLayout);
            linearLayout.RemoveAllViews();
            HorizontalFilterCells.Clear();

            for (int i = 0; i < 3; i++)
            {
                var fiterCellView = new HorizontalFilterCell(Context, false, "Filter by", nonStockFilters[i].DisplayName, false, nonStockFilters[i].Name);
                linearLayout.AddView(fiterCellView);
                HorizontalFilterCells.Add(fiterCellView);
            }

            var fiterAllCell = new HorizontalFilterCell(Context, false, "All", "Filters", true, "All");
            linearLayout.AddView(fiterAllCell);
            HorizontalFilterCells.Add(fiterAllCell);

            // Read inside the posted action. With four cells the padding is width / 4 / 8 in
            // integer maths, so 1080 gives 270 / 8 = 33; a width of 0 gives no padding.
            var widthOfFilter = SearchResultsView.Width;
            var layout = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
            var padding = widthOfFilter / HorizontalFilterCells.Count / (HorizontalFilterCells.Count * 2);

            foreach (HorizontalFilterCell horizontalFilterCell in HorizontalFilterCells)
            {
                horizontalFilterCell.LayoutParameters = layout;
                // Removing the handler before adding it keeps each cell to exactly one click
                // handler.
                horizontalFilterCell.Click -= FilterButton_Click;
                horizontalFilterCell.Click += FilterButton_Click;

                // SetPadding takes pixels: 10 above and below for the All cell, 15 for the others.
                var paddingTopBottom = horizontalFilterCell.IsAllFilters ? 10 : 15;

                var filterLayout = horizontalFilterCell.FindViewById<LinearLayout>(Resource.Id.filterItemLayout);
                filterLayout.SetPadding(padding, paddingTopBottom, padding, paddingTopBottom);

                var arrowIcon = horizontalFilterCell.FindViewById<ImageView>(Resource.Id.widget_item_forward);
                arrowIcon.SetPadding(0, 0, padding, 0);

                horizontalFilterCell.SetBackground(ContextCompat.GetDrawable(Context, Resource.Drawable.horizontal_filter_border_selector));
                layout = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1.0f);
            }
        }

        /// <summary>
        /// Runs whenever SearchFilters changes. Stock filters and the filter named exactly "isort"
        /// are dropped, and null SearchFilters gives an empty list.
        /// </summary>
        private void LoadHorizontalFilters()
        {
            // Refreshes the data before the filter row and the toolbar are chosen.
            DataRefresh(false);

            if (ViewModel.ShouldShowHorizontalFilter(ViewModel.CurrentApiUrl))
            {
                var nonStockFilters = ViewModel.SearchFilters?
                                                .Where(filter => !SearchFilterViewModel.IsStockFilter(filter) && !filter.Name.Equals("isort"))
                                                .ToList() ?? new List<SearchFilter>();
                if (nonStockFilters.Count >= 3)
                {
                    // Post queues the build on the view's UI thread message queue, after the
                    // current pass, and the view's Width is read there.
                    SearchResultsView.Post(new RunnableAction<View>((searchResultsView) =>
                    {
                        ShowHorizontalFilters(nonStockFilters);
                        toolbar.Visibility = ViewStates.Gone;
                        UpdateFilterOptionButton();
                    }, SearchResultsView));
                }
                else
                {
                    toolbar.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                // When horizontal filters do not apply, the sort/filter toolbar takes their place.
                // When they apply with at least three non-stock filters, the toolbar stays hidden.
                toolbar.Visibility = ViewStates.Visible;
            }
        }
    }
}
