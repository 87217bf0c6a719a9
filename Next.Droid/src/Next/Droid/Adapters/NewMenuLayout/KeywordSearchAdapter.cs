/*
 * Drives the keyword search list, which shows one of three contents depending on the view model's
 * state: search suggestions (with one recommendations row after them when there are recommended
 * items), the user's recent search terms, or a single "no recent searches" row. GetItemCount and
 * GetItemViewType read the same view model collections, so the row count and the row kinds agree.
 * OnCreateViewHolder inflates the matching layout and wires the holder's callbacks back to the
 * handlers here; OnBindViewHolder fills in the text. The selection handlers save or clear recent
 * terms, start searches and send analytics events, while keyword searches and product picks go out
 * as hub messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Interfaces;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using KeywordSearchViewModel = TelmeZo.ViewModels.KeywordSearchViewModel;

namespace Next.Droid.Adapters.NewMenuLayout
{
    public class KeywordSearchAdapter : RecyclerView.Adapter, IKeywordSearch
    {
        readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        readonly KeywordSearchViewModel _searchViewModel;
        /// <summary>
        /// This callback is invoked with true when recent-search or empty-state rows are created or
        /// bound, and with false when suggestion or recommendation rows are created.
        /// </summary>
        readonly Action<bool> _showRecentSearchesHeader;

        /// <summary>
        /// Each field keeps only the most recently created holder of its kind; every new creation
        /// overwrites it.
        /// </summary>
        RecentSearchViewHolder _recentSearchViewHolder;
        EmptyRecentSearchesViewHolder _emptyRecentSearchesViewHolder;
        SearchSuggestionViewHolder _searchSuggestionViewHolder;
        readonly EditText _searchBarView;
        IntelligentRecommendation.IntelligentRecommendationsFrameViewHolder _intelligentRecommendationViewHolder;

        public override int ItemCount => GetItemCount();

        public KeywordSearchAdapter(KeywordSearchViewModel searchViewModel, Action<bool> showRecentSearchesHeader, EditText searchBarView)
        {
            _searchViewModel = searchViewModel;
            _showRecentSearchesHeader = showRecentSearchesHeader;
            _searchBarView = searchBarView;
        }

        /// <summary>
        /// The row type is recomputed from the position; it matches the holder created for that
        /// position only while the view model collections stay unchanged.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            switch(GetItemViewType(position))
            {
                case (int)CellType.SearchItem:
                    SearchSuggestionViewHolder searchSuggestionViewHolder = holder as SearchSuggestionViewHolder;
                    // ElementAtOrDefault returns null past the end of the list, so an out-of-range
                    // position shows empty text instead of throwing.
                    searchSuggestionViewHolder.SearchSuggestionTextView.Text = _searchViewModel.SearchResults.ElementAtOrDefault(position) ?? string.Empty;
                    searchSuggestionViewHolder.ItemView.Invalidate();
                    break;
                
                case (int)CellType.IntelligentRecommendationItem:
                    // The recommendations row needs no data at bind time, because its items were
                    // handed to it when it was created.
                    var intellegentRecommenationViewHolder = holder as IntelligentRecommendation.IntelligentRecommendationsFrameViewHolder;
                    intellegentRecommenationViewHolder.ItemView.Invalidate();
                    break;
                
                case (int)CellType.RecentSearchItem:
                    RecentSearchViewHolder recentSearchViewHolder = holder as RecentSearchViewHolder;
                    _showRecentSearchesHeader?.Invoke(true);
                    recentSearchViewHolder.RecentSearchTextView.Text = _searchViewModel.RecentSearchTerms.ElementAtOrDefault(position).SearchTerm ?? string.Empty;
                    recentSearchViewHolder.ItemView.Invalidate();
                    break;
                default:
                    EmptyRecentSearchesViewHolder emptyRecentSearchesViewHolder = holder as EmptyRecentSearchesViewHolder;
                    _showRecentSearchesHeader?.Invoke(true);
                    // The empty-state message is passed through the translation provider on every
                    // bind.
                    emptyRecentSearchesViewHolder.EmptyRecentSearchesTextView.Text = _translationProvider.Translate("There are no recent searches stored");
                    emptyRecentSearchesViewHolder.ItemView.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Search results take priority over recent terms. With 3 results and some recommended
        /// items, positions 0 to 2 are SearchItem and position 3 is IntelligentRecommendationItem.
        /// With no results, every position is RecentSearchItem when recent terms exist, and
        /// NoRecentSearchItem otherwise.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if(IsSearchResults())
            {
                if(_searchViewModel.RecommendedItems.Count > 0 && position == _searchViewModel.SearchResults.Count)
                {
                    return (int)CellType.IntelligentRecommendationItem;
                }

                return (int)CellType.SearchItem;
            }
            else if(IsRecentSearches())
            {
                return (int)CellType.RecentSearchItem;
            }

            return (int)CellType.NoRecentSearchItem;
        }

        /// <summary>
        /// Finds the recommended item at the given position; a position out of range gives null,
        /// and then nothing happens. For a configurable product page, the rewritten URL is stored
        /// back on the item itself before the selection message is sent.
        /// </summary>
        async Task IntellRecItem_OnClickAsync(int position)
        {
            var selectedItem = _searchViewModel.RecommendedItems.ElementAtOrDefault(position);
            if(selectedItem != null)
            {
                if(_clientSession.AppConfig.IsConfigurablePDP(selectedItem.Url))
                {
                    selectedItem.Url = KeywordSearchViewModel.GetConfigurableProductTargetUrl(selectedItem);
                }

                // The message carries the item URL, the item-number search type, the
                // recommendation source and the item number with its dashes removed.
                _messageHub.PublishAsync(new ProductSelectedMessage(selectedItem.Url, searchType: SearchType.ItemNumbers,
                    source: SourceContextType.IntelligentRecommendation, itemNumber: selectedItem.ItemNumber.RemoveDashesInItemCode()));
            }
        }

        /// <summary>
        /// A null, empty or whitespace keyword does nothing. Otherwise the method sends an
        /// analytics event with an empty search term, then awaits saving the keyword to recent
        /// searches, so the save finishes before the search message is published.
        /// </summary>
        public async Task SearchAsync(string keyword, bool isSuggestion = false)
        {
            if(!string.IsNullOrWhiteSpace(keyword))
            {
                var analyticsData = new Dictionary<object, object>
                {
                    { "search_box", "open" },
                    { _firebaseStrings.SearchTerm, "" }
                };
                _analyticsService.SendEventToFirebase(_firebaseStrings.Search, analyticsData);
                await _searchViewModel.SaveRecentSearchAsync(keyword);
                _messageHub.PublishAsync(new PerformKeywordSearchMessage(keyword, searchType: SearchType.Keyword, isSuggestion: isSuggestion));
            }
        }

        /// <summary>
        /// Returns true only for a non-null list that has at least one item; a null or empty list
        /// falls through to the recent-searches check.
        /// </summary>
        bool IsSearchResults()
        {
            return _searchViewModel.SearchResults != null && _searchViewModel.SearchResults?.Count > 0;
        }

        bool IsRecentSearches()
        {
            // When the list is null, the lifted comparison null > 0 is false, so a null list
            // counts as no recent searches.
            return _searchViewModel.RecentSearchTerms?.Count > 0;
        }

        bool IsIntellegentRecommendations(int position)
        {
            return position == (_searchViewModel.SearchResults?.Count + 1);
        }

        /// <summary>
        /// Each case also invokes the header callback, so the header is toggled when holders are
        /// created, not only when they are bound. Views are inflated with attachToRoot false
        /// because RecyclerView attaches them itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch(viewType)
            {
                case (int)CellType.SearchItem:
                    var searchResultItemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.searchSuggestionItemView, parent, false);
                    _searchSuggestionViewHolder = new SearchSuggestionViewHolder(searchResultItemView);
                    // The handler is subscribed on each new holder; the position it receives is
                    // read from the holder when the click happens.
                    _searchSuggestionViewHolder.SuggestionSelected += SearchTermSelected;
                    _showRecentSearchesHeader?.Invoke(false);
                    return _searchSuggestionViewHolder;
                
                case (int)CellType.IntelligentRecommendationItem:
                    var intellegentRecommendationView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.intelligent_recommendation_frame, parent, false);
                    _ = KeywordSearchViewModel.RecommendedItemsTitle;
                    // The recommendations holder receives the recommended items, the current
                    // search bar text and this adapter as its IKeywordSearch.
                    _intelligentRecommendationViewHolder = new IntelligentRecommendation.IntelligentRecommendationsFrameViewHolder(intellegentRecommendationView, _searchViewModel.RecommendedItems, SourceContextType.KeywordSearchRecommendedItem, string.Empty, _searchBarView.Text, this);
                    _showRecentSearchesHeader?.Invoke(false);
                    return _intelligentRecommendationViewHolder;
                
                case (int)CellType.RecentSearchItem:
                    var recentSearchItemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.recentSearchItem, parent, false);
                    _recentSearchViewHolder = new RecentSearchViewHolder(recentSearchItemView);
                    _recentSearchViewHolder.RemoveRecentSearchAction += RemoveRecentSearchTerm;
                    _recentSearchViewHolder.RecentSearchesItemClickedAction += RecentSearchesItemSelected;
                    _showRecentSearchesHeader?.Invoke(true);
                    return _recentSearchViewHolder;
                
                default:
                    var emptyRecentSearchesView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.noRecentSearchesItem, parent, false);
                    _emptyRecentSearchesViewHolder = new EmptyRecentSearchesViewHolder(emptyRecentSearchesView);
                    _showRecentSearchesHeader?.Invoke(true);
                    return _emptyRecentSearchesViewHolder;
            }
        }

        /// <summary>
        /// Saves the chosen suggestion to recent searches without waiting for the save to finish.
        /// An empty term skips the search and the analytics event.
        /// </summary>
        void SearchTermSelected(int position)
        {
            var searchTerm = _searchViewModel.SearchResults.ElementAtOrDefault(position);
            _searchViewModel.SaveRecentSearchAsync(searchTerm).FireAndForget();
            if(!string.IsNullOrEmpty(searchTerm))
            {
                _searchViewModel.PerformSearch(searchTerm, true);
                // Both parameter names are given the same search term in the event, as described
                // at SendEventToFirebase.
                SendEventToFirebase(searchTerm, "search_term", "auto_s_list_select");
            }
        }

        /// <summary>
        /// An out-of-range position, or a term that is null or empty, does nothing.
        /// </summary>
        void RecentSearchesItemSelected(int position)
        {
            var selectedSearchTerm = _searchViewModel.RecentSearchTerms.ElementAtOrDefault(position);
            if(!string.IsNullOrEmpty(selectedSearchTerm?.SearchTerm))
            {
                _searchViewModel.PerformSearch(selectedSearchTerm.SearchTerm, true);
                SendEventToFirebase(selectedSearchTerm.SearchTerm, "search_kw_recent");
            }
        }

        /// <summary>
        /// Clearing the term runs in the background, while the analytics event is sent immediately.
        /// </summary>
        void RemoveRecentSearchTerm(int position)
        {
            var recentSearchTerm = _searchViewModel.RecentSearchTerms.ElementAtOrDefault(position);
            if(recentSearchTerm != null)
            {
                _searchViewModel.ClearRecentSearchAsync(recentSearchTerm.SearchTerm).FireAndForget();
                SendEventToFirebase(recentSearchTerm.SearchTerm, "search_kw_delete");
            }
        }

        /// <summary>
        /// Mirrors GetItemViewType. For example, 5 results plus recommendations give 6 rows, 5
        /// results alone give 5, no results with 4 recent terms give 4, and nothing at all gives 1
        /// row for the empty-state message.
        /// </summary>
        int GetItemCount()
        {
            if(_searchViewModel.SearchResults != null)
            {
                if(_searchViewModel.SearchResults?.Count > 0)
                {
                    if(_searchViewModel?.RecommendedItems.Count > 0)
                    {
                        return (_searchViewModel.SearchResults?.Count ?? 0) + 1; //+1 due to the recommendations section
                    }

                    return _searchViewModel.SearchResults?.Count ?? 0;
                }
            }

            if(_searchViewModel.RecentSearchTerms?.Count > 0)
            {
                return _searchViewModel.RecentSearchTerms?.Count ?? 0;
            }

            return 1; //If no search results and no recent search terms, show 1 cell to say no reocent searches in cell;
        }

        /// <summary>
        /// Saves the current search bar text as a recent search, but only when both the view model
        /// and the text are present. ConfigureAwait(false) means the code after the await need not
        /// return to the calling context.
        /// </summary>
        public async Task SaveSearchAsync()
        {
            if(_searchViewModel != null)
            {
                if(!string.IsNullOrEmpty(_searchBarView?.Text))
                {
                    await TaskRunner.RunSafe(_searchViewModel.SaveRecentSearchAsync(_searchBarView.Text)).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Builds one analytics dictionary in which every given parameter name maps to the same
        /// search term. For example, the term "pizza" with "search_term" and "auto_s_list_select"
        /// gives two entries, both "pizza", sent under the search event name.
        /// </summary>
        void SendEventToFirebase(string searchTerm, params string[] parameterNames)
        {
            var analyticsData = new Dictionary<object, object>();
            foreach(var paramName in parameterNames)
            {
                analyticsData[paramName] = searchTerm;
            }
            _analyticsService.SendEventToFirebase(_firebaseStrings.Search, analyticsData);
        }

        /// <summary>
        /// The view types of the list rows.
        /// </summary>
        enum CellType
        {
            /// <summary>
            /// These int values, 0 to 3, are what GetItemViewType returns and what
            /// OnCreateViewHolder switches on; NoRecentSearchItem is handled by the default case in
            /// both switch statements.
            /// </summary>
            SearchItem,
            IntelligentRecommendationItem,
            RecentSearchItem,
            NoRecentSearchItem
        }
    }
}
