/*
 * Drives a phone search-results page: it wires a sort/filter toolbar, a row of quick filter cells
 * and, in sale or clearance mode, a keyword box, all on top of the shared results logic in
 * SearchResultsBaseFragmentV2. Whenever the view model's SearchFilters changes,
 * LoadHorizontalFilters refreshes the data and picks between three filter cells plus an "All" cell
 * or the plain toolbar. Tapping a cell or the filter button opens TabbedFiltersFragmentV2, whose
 * ApplyFilter callback pops back and scrolls to the top. Handlers are paired by lifecycle:
 * OnCreateView/OnDestroyView for keyword text events, OnResume/OnPause for clicks and focus, and
 * OnCreate or OnStart/OnStop for the SearchFilters watch and the favourites subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Transitions;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using TinyMessenger;
using AlmeTix.Android.AndroidInterfaceImplementations;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using EpmFilter = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.Filter;

namespace Next.Droid.Fragments.SearchResults
{
	public class SearchResultsPhoneFragmentV2 : SearchResultsBaseFragmentV2
	{
		//views
		protected View SearchResultsView;

		/// <summary>
		/// Created once in OnCreate and reused on every filter tap, so its IsFragmentAdded flag and
		/// ViewModel carry over between openings.
		/// </summary>
		private TabbedFiltersFragmentV2 _tabbedFiltersFragment;

		private TinyMessageSubscriptionToken _updateShoppingListMessageToken;

		private RelativeLayout _searchKeywordView;

		private ImageView _searchKeywordSearchIcon;

		private ImageView _searchKeywordClearTextIcon;

		private EditText _searchKeywordEditText;

		private readonly IAnalyticsService _analyticsService;

		/// <summary>
		/// Set in OnCreate from the search type; Queueable reads it, so queueing is only possible
		/// on sale/clearance searches.
		/// </summary>
		private bool _isSaleMode;

		/// <summary>
		/// True between OnStop and the next OnStart, so OnStart re-watches SearchFilters only after
		/// OnStop removed the watch, avoiding a second registration on top of OnCreate's.
		/// </summary>
		private bool _isSearchFiltersUnwatched;

		private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
		private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
		private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
		private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
		private readonly Lazy<IFeatureService> _featureService = Ioc.Default.GetRequiredService<Lazy<IFeatureService>>();
		private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
		private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
		private readonly IRealtimePersonalisationService _realtimePersonalisationService = Ioc.Default.GetRequiredService<IRealtimePersonalisationService>();

		public override string FragmentNameIdentifier => "SearchResultsPhoneFragmentV2";

		protected override int LayoutResource => Resource.Layout.SearchResultsPhoneFragmentV2;

		/// <summary>
		/// True only when the page is in sale mode and the app value provider also enables queueing
		/// on sale pages.
		/// </summary>
		public override bool Queueable => _isSaleMode && _valueProvider.QueueOnSalePage;

		public override bool QueueIsDismissible => true;

		public override bool IsRootPage => false;

		/// <summary>
		/// Reads and writes go straight through to ViewModel.SearchTitle, so the page title and the
		/// search pixel term share one value.
		/// </summary>
		public override string Title
		{
			get => ViewModel.SearchTitle;

			protected set => ViewModel.SearchTitle = value;
		}

		/// <summary>
		/// Runtime constructor that Xamarin.Android uses to wrap an existing Java instance; it sets
		/// no fields.
		/// </summary>
		protected SearchResultsPhoneFragmentV2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public SearchResultsPhoneFragmentV2()
		{
			AnimationResource = 2130772010;

			_analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
		}

		/// <summary>
		/// Starts the fully-loaded timer that OnResume stops, so the measured span runs from
		/// creation to the first resume.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			_loggingProvider.StartTimerAction("Timer.Plp.SofaPlp.FullyLoaded");

			if (_featureService.Value.IsFeatureActive("CustomAnimations"))
			{
				// Assigned before base.OnCreate runs, and only when the CustomAnimations feature
				// is active.
				ExitTransition = TransitionInflater.From(Context).InflateTransition(2132082688);
			}

			base.OnCreate(savedInstanceState);

			_tabbedFiltersFragment = new TabbedFiltersFragmentV2(ApplyFilter);

			// Hides primary navigation only for a department code equal to "ss" in any letter
			// case; a missing department or code gives false.
			HidePrimaryNavigation = ViewModel.InitialDepartment?.DepartmentCode?.Equals("ss", StringComparison.OrdinalIgnoreCase) ?? false;

			_isSaleMode = ViewModel.SearchType.IsSaleClearance();

			// Each later change to SearchFilters reruns LoadHorizontalFilters; OnStop removes this
			// watch and OnStart puts it back.
			ViewModel.WatchProperty("SearchFilters", LoadHorizontalFilters);
		}

		/// <summary>
		/// Callback handed to TabbedFiltersFragmentV2; it writes the current filters back to the
		/// view model, refreshes the filter button, pops the fragment back stack and scrolls the
		/// results to the top.
		/// </summary>
		private void ApplyFilter(string apiUrl, bool excludeResults)
		{
			ViewModel.SearchFilters = ViewModel.SearchFilters;

			UpdateFilterOptionButton();

			Activity.SupportFragmentManager.PopBackStack();

			ScrollToTop();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The root view is inflated and its toolbar set up only on the first call; later calls
			// reuse the cached view, while the keyword views below are looked up and wired on
			// every call.
			if (SearchResultsView == null)
			{
				SearchResultsView = base.OnCreateView(inflater, container, savedInstanceState);

				toolbar = SearchResultsView.FindViewById<ConstraintLayout>(Resource.Id.sortFilterToolbar);

				sortBackground = SearchResultsView.FindViewById<ImageView>(Resource.Id.sortBackground);

				sortTextView = SearchResultsView.FindViewById<TextView>(Resource.Id.sortTextView);

				sortIndicator = SearchResultsView.FindViewById<ImageView>(Resource.Id.sortIndicator);

				filterBackground = SearchResultsView.FindViewById<ImageView>(Resource.Id.filterBackground);

				filterTextView = SearchResultsView.FindViewById<TextView>(Resource.Id.filterTextView);

				filterIndicator = SearchResultsView.FindViewById<ImageView>(Resource.Id.filterIndicator);

				if (_valueProvider.ShouldHidePLPFilterImage)
				{
					// Passing 0 for all four resource ids clears any compound drawable from the
					// sort and filter labels.
					sortTextView.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);

					filterTextView.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
				}

				// Each tappable background copies its label text as its content description and
				// the label is excluded from accessibility, so a screen reader announces each
				// control once.
				sortBackground.ContentDescription = sortTextView.Text;

				sortTextView.ImportantForAccessibility = ImportantForAccessibility.No;

				// Translation runs before the text is copied into filterBackground's description,
				// so the description carries the translated label.
				TextViewHelpers.Translate(filterTextView);

				filterBackground.ContentDescription = filterTextView.Text;

				filterTextView.ImportantForAccessibility = ImportantForAccessibility.No;

				_labelStyleApplicator.ApplyStyle(filterTextView, "PLPSortFilterLabel");

				_labelStyleApplicator.ApplyStyle(sortTextView, "PLPSortFilterLabel");

				toolbar.SetBackgroundResource(Resource.Color.plp_sort_filter_toolbar_background);

				// Starts hidden; LoadHorizontalFilters later shows it or keeps it hidden depending
				// on how many filters exist.
				toolbar.Visibility = ViewStates.Gone;

				if (isSBC)
				{
					toolbar.Visibility = ViewStates.Gone;
				}
			}

			// The token is kept so OnStop can unsubscribe it.
			if (_featureService.Value.IsAnyFavouritesFeatureActive())
			{
				_updateShoppingListMessageToken = _messageHub.Subscribe<ShoppingListUpdatedMessage>(ShoppingListUpdatedFromFLP);
			}

			_searchKeywordView = SearchResultsView.FindViewById<RelativeLayout>(Resource.Id.searchKeywordView);

			_searchKeywordSearchIcon = SearchResultsView.FindViewById<ImageView>(Resource.Id.searchKeywordSearchIcon);

			_searchKeywordClearTextIcon = SearchResultsView.FindViewById<ImageView>(Resource.Id.searchKeywordClearTextIcon);

			_searchKeywordEditText = SearchResultsView.FindViewById<EditText>(Resource.Id.searchKeywordEditText);

			_searchKeywordSearchIcon.SetImageResource(Resource.Drawable.plp_keyword_search_icon);

			_searchKeywordClearTextIcon.SetImageResource(Resource.Drawable.plp_keyword_clear_icon);

			// These three handlers are removed in OnDestroyView, matching this per-view-creation
			// subscription.
			_searchKeywordEditText.TextChanged += KeywordEditText_Changed;

			_searchKeywordEditText.EditorAction += KeywordEditText_EditorAction;

			_searchKeywordClearTextIcon.Click += KeywordClearTextIcon_Click;

			_searchKeywordEditText.Hint = _translationProvider.Translate("Search by Keyword");

			// The keyword search box is shown only for sale/clearance searches.
			_searchKeywordView.Visibility = ViewModel.IsSaleClearance() ? ViewStates.Visible : ViewStates.Gone;

			return SearchResultsView;
		}

		public override void OnDestroyView()
		{
			_searchKeywordEditText.TextChanged -= KeywordEditText_Changed;

			_searchKeywordEditText.EditorAction -= KeywordEditText_EditorAction;

			_searchKeywordClearTextIcon.Click -= KeywordClearTextIcon_Click;

			base.OnDestroyView();
		}

		public override void OnResume()
		{
			base.OnResume();

			if (_featureService.Value.IsFeatureActive("CustomAnimations"))
			{
				// Fades the toolbar back in over 375 ms, reversing the fade to zero in OnPause.
				toolbar.Animate().Alpha(1f).SetDuration(375L);
			}

			if (_searchKeywordView.Visibility == ViewStates.Visible)
			{
				_searchKeywordView.Animate().Alpha(1f).SetDuration(375L);
			}

			// Click and focus handlers are attached on each resume and detached in OnPause, so
			// each stays subscribed at most once.
			sortBackground.Click += SortButton_Click;

			filterBackground.Click += FilterButton_Click;

			_searchKeywordEditText.FocusChange += SearchResultsView_FocusChange;

			ToolbarController?.ToggleToolbarScrolling(true);

			(Activity as StartPhoneActivity)?.ToggleToolbarScrolling(true);

			_realtimePersonalisationService.RetrieveMasIdAsync().FireAndForget(null, "OnResume");

			if (ViewModel.SearchType == SearchType.Keyword)
			{
				SendSearchPixelTrack();
			}

			// A category search with a criteria URL and a known department sends a category pixel
			// built from InitialUrl; otherwise it falls back to a search pixel. Other search types
			// send no pixel.
			if (ViewModel.SearchType == SearchType.Category)
			{
				if (!string.IsNullOrEmpty(ViewModel.CriteriaUrl) && ViewModel.InitialDepartment != null)
				{
					SendCategoryPixelTrack(ViewModel.InitialUrl, ViewModel.InitialDepartment);
				}
				else
				{
					SendSearchPixelTrack();
				}
			}

			ViewModel.SendScreenViewEvent();

			HideKeyboard();

			_loggingProvider.StopTimerAction("Timer.Plp.SofaPlp.FullyLoaded");
		}

		private void SendSearchPixelTrack()
		{
			// A null or empty title becomes an empty string, so the pixel never carries a null
			// term.
			var searchTerm = !string.IsNullOrEmpty(ViewModel.SearchTitle) ? ViewModel.SearchTitle : string.Empty;

			var pixelTrackData = new PixelTrackData(PixelTrackType.Search, true, searchTerm, PixelTrackType.Search.ToString())
			{
				SearchTerm = searchTerm
			};

			_analyticsService.PixelSearchTrack(pixelTrackData);
		}

		private void SendCategoryPixelTrack(string searchCategoryUrl, Department currentDepartment)
		{
			var trimmedUrl = PixelSearchTrackHelper.GetTrimmedCategoryURLForPixelTrack(searchCategoryUrl);

			var categoryTitle = PixelSearchTrackHelper.GetCategoryTitleForPixelTrack(trimmedUrl);

			var category = PixelSearchTrackHelper.GetCategoryForPixelTrack(trimmedUrl, categoryTitle);

			// Strips leading and trailing slashes, e.g. "/men/shoes/" becomes "men/shoes"; a
			// missing department or URL yields an empty string.
			var departmentUrl = currentDepartment?.Url?.TrimStart('/')?.TrimEnd('/') ?? string.Empty;

			var categoryName = PixelSearchTrackHelper.GetCategoryNameForPixelTrack(searchCategoryUrl, departmentUrl, category);

			var categoryId = PixelSearchTrackHelper.GetCategoryIDForPixelTrack(categoryName);

			var pixelTrackData = new PixelTrackData(PixelTrackType.Category, true, category, categoryTitle)
			{
				Category = categoryName,
				CategoryID = categoryId
			};

			_analyticsService.PixelSearchTrack(pixelTrackData);
		}

		public override void OnPause()
		{
			if (_featureService.Value.IsFeatureActive("CustomAnimations"))
			{
				toolbar.Animate().Alpha(0f);
			}

			if (_searchKeywordView.Visibility == ViewStates.Visible)
			{
				_searchKeywordView.Animate().Alpha(0f);
			}

			HideKeyboard();

			sortBackground.Click -= SortButton_Click;

			filterBackground.Click -= FilterButton_Click;

			_searchKeywordEditText.FocusChange -= SearchResultsView_FocusChange;

			base.OnPause();
		}

		public override void OnStart()
		{
			base.OnStart();

			// Re-registers the SearchFilters watch only after OnStop removed it, then clears the
			// flag.
			if (_isSearchFiltersUnwatched)
			{
				ViewModel.WatchProperty("SearchFilters", LoadHorizontalFilters);

				_isSearchFiltersUnwatched = false;
			}
		}

		public override void OnStop()
		{
			base.OnStop();

			if (_updateShoppingListMessageToken != null)
			{
				_messageHub.Unsubscribe<ShoppingListUpdatedMessage>(_updateShoppingListMessageToken);
			}

			// This unwatches what OnCreate registered. OnStart registers it again on a later
			// restart.
			ViewModel.UnwatchProperty("SearchFilters", LoadHorizontalFilters);

			_isSearchFiltersUnwatched = true;
		}

		#region Custom Interactions

		/// <summary>
		/// Shared by the toolbar filter button and every horizontal filter cell; the tabbed filters
		/// view model is reloaded from the current results before the fragment opens.
		/// </summary>
		private void FilterButton_Click(object sender, EventArgs e)
		{
			HideKeyboard();

			_tabbedFiltersFragment.ViewModel.LoadData(ViewModel);

			// A specific cell preselects its filter by full name; the "All" cell and the toolbar
			// button leave the previous selection as it is.
			if (sender is HorizontalFilterCell filterCell && !filterCell.IsAllFilters)
			{
				_tabbedFiltersFragment.SelectedFilter = filterCell.FullFilterName;
			}

			// Navigates only when no fragment with this tag exists and the instance is not already
			// marked as added. Navigate's result marks it added only when greater than zero; a
			// null result from a non-StartBaseActivity counts as not added.
			if (ParentFragmentManager.FindFragmentByTag("TabbedFiltersFragment") == null && !_tabbedFiltersFragment.IsFragmentAdded)
			{
				var navigationResult = (Activity as StartBaseActivity)?.Navigate(_tabbedFiltersFragment, true, false, "TabbedFiltersFragment", true, ValvaVexTab.None, false, null);

				_tabbedFiltersFragment.IsFragmentAdded = navigationResult > 0;
			}

			_analyticsService.SendEventToFirebase("screen_element", "screen_element", "PLP Filter");
		}

		private void ShoppingListUpdatedFromFLP(ShoppingListUpdatedMessage message)
		{
		}

		/// <summary>
		/// Shows the clear icon and black text once text appears. When the text becomes empty, it
		/// hides the icon and resets the keyword to "*". Setting Text to "" re-enters this handler,
		/// but then the length is 0 and the icon is already Gone, so neither branch runs again.
		/// </summary>
		private void KeywordEditText_Changed(object sender, EventArgs e)
		{
			if (_searchKeywordEditText.Text.Length > 0 && _searchKeywordClearTextIcon.Visibility != ViewStates.Visible)
			{
				_searchKeywordClearTextIcon.Visibility = ViewStates.Visible;

				_searchKeywordEditText.SetTextColor(Android.Graphics.Color.Black);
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
			// Left unhandled unless a search is submitted, so other editor actions keep their
			// default behaviour.
			e.Handled = false;

			// Fires on the IME search action, or on an Enter key press only on key down, so a
			// single press does not submit twice.
			if (e.ActionId == ImeAction.Search || (e.Event?.KeyCode == Keycode.Enter && e.Event?.Action == KeyEventActions.Down))
			{
				HideKeyboard();

				var newKeyword = ReplaceAmpersandInKeyword(_searchKeywordEditText.Text);

				// An empty entry searches with the wildcard "*", the same value ResetKeywordEntry
				// sets.
				ViewModel.InitialKeyword = string.IsNullOrEmpty(newKeyword) ? "*" : newKeyword;

				e.Handled = true;
			}
		}

		private void KeywordClearTextIcon_Click(object sender, EventArgs e)
		{
			ResetKeywordEntry();
		}

		/// <summary>
		/// Gaining focus wipes any previous entry and resets the keyword to "*", so each edit
		/// starts from an empty box.
		/// </summary>
		private void SearchResultsView_FocusChange(object sender, View.FocusChangeEventArgs e)
		{
			if (e.HasFocus)
			{
				ResetKeywordEntry();
			}
		}

		private void ResetKeywordEntry()
		{
			_searchKeywordEditText.Text = "";

			ViewModel.InitialKeyword = "*";
		}

		public override void HideKeyboard()
		{
			base.HideKeyboard();

			// Clearing focus stops the keyboard from returning; the null check covers calls made
			// before OnCreateView has found the keyword box.
			_searchKeywordEditText?.ClearFocus();
		}

		#endregion

		private string ReplaceAmpersandInKeyword(string keyword)
		{
			// Replaces only when the session country code contains "gb" in any case. The
			// replacement adds no spaces: "salt & pepper" becomes "salt and pepper", and "a&b"
			// becomes "aandb".
			if (!string.IsNullOrEmpty(keyword) && keyword.Contains('&') && _clientSession.Country.CountryCode.Contains("gb", StringComparison.OrdinalIgnoreCase))
			{
				keyword = keyword.Replace("&", "and");
			}

			return keyword;
		}

		/// <summary>
		/// Callers must pass at least three filters, because the first three are indexed directly;
		/// an "All" cell follows, making four cells.
		/// </summary>
		private void ShowHorizontalFilters(List<EpmFilter> nonStockFilters)
		{
			var filtersLayout = SearchResultsView.FindViewById<LinearLayout>(Resource.Id.horizontalFiltersLayout);

			filtersLayout.RemoveAllViews();

			HorizontalFilterCells.Clear();

			for (int i = 0; i < 3; i++)
			{
				var filterCell = new HorizontalFilterCell(Context, false, "Filter by", nonStockFilters[i].DisplayName, false, nonStockFilters[i].Name);

				filtersLayout.AddView(filterCell);

				HorizontalFilterCells.Add(filterCell);
			}

			var allFiltersCell = new HorizontalFilterCell(Context, false, "All", "Filters", true, "All");

			filtersLayout.AddView(allFiltersCell);

			HorizontalFilterCells.Add(allFiltersCell);

			// -2 is WRAP_CONTENT; only the first cell gets this height, because the loop then
			// swaps in MATCH_PARENT (-1) params for the remaining cells. Weight 1 with zero width
			// shares the row evenly.
			var layoutParams = new LinearLayout.LayoutParams(0, -2, 1f);

			// Integer division over the cell count: with a 1080 px wide view and 4 cells, 1080 / 4
			// = 270, then 270 / 8 = 33 px of side padding.
			var horizontalPadding = SearchResultsView.Width / HorizontalFilterCells.Count / (HorizontalFilterCells.Count * 2);

			foreach (var filterCell in HorizontalFilterCells)
			{
				filterCell.LayoutParameters = layoutParams;

				// Removing before adding keeps at most one FilterButton_Click subscription per
				// cell.
				filterCell.Click -= FilterButton_Click;

				filterCell.Click += FilterButton_Click;

				// The "All" cell gets 10 px of vertical padding and the named filter cells get 15
				// px.
				var verticalPadding = filterCell.IsAllFilters ? 10 : 15;

				filterCell.FindViewById<LinearLayout>(Resource.Id.horizontal_filter_container).SetPadding(horizontalPadding, verticalPadding, horizontalPadding, verticalPadding);

				filterCell.FindViewById<ImageView>(Resource.Id.horizontal_filter_icon).SetPadding(0, 0, horizontalPadding, 0);

				Xamarin.Forms.Platform.Android.ViewExtensions.SetBackground(filterCell, ContextCompat.GetDrawable(Context, Resource.Drawable.plp_horizontal_filter_background));

				layoutParams = new LinearLayout.LayoutParams(0, -1, 1f);
			}
		}

		/// <summary>
		/// Refreshes the results and the tabbed filters' data before choosing a layout, so both the
		/// cells and the toolbar reflect the new SearchFilters.
		/// </summary>
		private void LoadHorizontalFilters()
		{
			DataRefresh(false);

			_tabbedFiltersFragment.ViewModel.LoadData(ViewModel);

			if (_tabbedFiltersFragment.ViewModel.ShouldShowHorizontalFilter())
			{
				// Candidates are filters that are neither stock filters nor named "isort"; a null
				// filter list becomes an empty one, which falls through to the toolbar.
				var nonStockFilters = ViewModel.SearchFilters?
					.Where(filter => !_tabbedFiltersFragment.ViewModel.StockSearchFilters.Contains(filter) && !filter.Name.Equals("isort"))
					.ToList() ?? new List<EpmFilter>();

				// Fewer than three candidates shows the sort/filter toolbar instead.
				if (nonStockFilters.Count >= 3)
				{
					// Posted to the view's UI queue so the cells are built after pending work on
					// the view, since ShowHorizontalFilters divides SearchResultsView.Width to
					// size the padding.
					SearchResultsView.Post(new RunnableAction<View>(searchResultsView => {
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
				toolbar.Visibility = ViewStates.Visible;
			}
		}
	}
}
