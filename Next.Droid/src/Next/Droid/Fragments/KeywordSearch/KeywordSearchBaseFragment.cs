/*
 * Runs a keyword search screen whose single ListView switches between a recent-searches adapter
 * and a suggestions adapter. OnResume rebuilds the adapters and wires the row handlers, and
 * OnPause unwires them. KeywordChanged fetches suggestions and picks which list to show. A row tap
 * or SearchAsync logs analytics, saves the term, refreshes the recent list and publishes a
 * PerformKeywordSearchMessage. KeywordEditText is never assigned here, but OnPause and the
 * row-click path dereference it without a null check, so a subclass has to set it before those
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Speech;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.KeywordSearch;
using Next.Droid.Helpers;
using Next.Droid.Interfaces;
using TelmeZo;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using TaskRunner = AlmeTix.Shared.Infrastructure.TaskRunner;

namespace Next.Droid.Fragments.KeywordSearch
{
    public abstract class KeywordSearchBaseFragment : BaseViewModelFragment<KeywordSearchViewModel>, IKeywordSearch, View.IOnTouchListener
    {
        protected bool                             RecognitionServiceAvailable;
        protected EditText                         KeywordEditText;
        /// <summary>
        /// Static, so the value is shared by every instance of this class and its subclasses and
        /// outlives a single fragment; it holds the text as typed and is sent as the typed term in
        /// pixel and Firebase events.
        /// </summary>
        protected static string                    LastSearchTerm;
        /// <summary>
        /// Set at the end of SearchAsync and read once by the next SetupAdapters, which then clears
        /// it.
        /// </summary>
        private   bool                             _isSearchFromSuggestion;

        protected         ListView   searchResults;
        protected         TextView   emptyText;
        protected         TextView   RecentSearchesLabel;
        protected         SearchSuggestionsResultsAdapter suggestionsAdapter;
        protected         RecentSearchesAdapter recentSearchesAdapter;

        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAnalyticsService            _analyticsProvider    = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IFirebaseStrings             _firebaseStrings      = Ioc.Default.GetRequiredService<IFirebaseStrings>();

        /// <summary>
        /// Set by SearchResults_ItemClick after it sends its own Firebase search event; SearchAsync
        /// skips its "search_box" event while this is true and then resets it, so a tapped row
        /// produces one search event, not two.
        /// </summary>
        private bool _firebaseSearchEventLogged;


        /// <summary>
        /// Has to run before SetupAdapters and AddEventHandlers, which use searchResults and
        /// emptyText without null checks; the labels are translated before their styles are
        /// applied.
        /// </summary>
        protected virtual void InitUiReferences(View view)
        {
            searchResults = view.FindViewById<ListView>(Resource.Id.SearchResults);
            emptyText = view.FindViewById<TextView>(Resource.Id.RecentSearchesEmptyText);
            RecentSearchesLabel = view.FindViewById<TextView>(Resource.Id.recent_searches_label_textview);
            RecentSearchesLabel.Translate();
            emptyText.Translate();
            _labelStyleApplicator.ApplyStyle(emptyText, "NoRecentSearchesLabel");
            _labelStyleApplicator.ApplyStyle(RecentSearchesLabel, "RecentSearchesHeaderLabel");
        }


        /// <summary>
        /// The recent-searches adapter is recreated from the ViewModel's current terms on every
        /// call, while the suggestions adapter is created once and reused.
        /// </summary>
        protected void SetupAdapters()
        {
            var recentSearchTerms = ViewModel.RecentSearchTerms;
            recentSearchesAdapter = new RecentSearchesAdapter(Activity, recentSearchTerms);

            if (recentSearchesAdapter.Count > 0)
            {
                emptyText.Visibility = ViewStates.Gone;
            }

            // After a search started from the suggestions list, the next resume shows suggestions
            // again once; clearing the flag makes later resumes show recent searches.
            if (_isSearchFromSuggestion)
            {
                ShowSuggestionResults();
                _isSearchFromSuggestion = false;
            }
            else
            {
                ShowRecentSearches();
            }

            // Creating the adapter only when it is null keeps ItemAutocompleteSelected subscribed
            // exactly once across repeated resumes.
            if (suggestionsAdapter == null)
            {
                suggestionsAdapter = new SearchSuggestionsResultsAdapter(Activity, this);
                suggestionsAdapter.ItemAutocompleteSelected += SuggestionsAdapter_ItemAutocompleteSelected;
            }
        }


        /// <summary>
        /// SetupAdapters must come before AddEventHandlers, because the handler subscribes to the
        /// recent-searches adapter that SetupAdapters has just replaced.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            SetupAdapters();
            AddEventHandlers();
            RecognitionServiceAvailable = CheckRecognitionServiceExists();
        }
    
    
        public override void OnPause()
        {
            RemoveEventHandlers();
            KeywordEditText.ClearFocus();
            HideKeyboard();
            base.OnPause();
        }


        /// <summary>
        /// Unsubscribing before subscribing makes repeated calls harmless: each handler stays
        /// attached at most once, so a click never fires twice.
        /// </summary>
        protected virtual void AddEventHandlers()
        {
            searchResults.ItemClick -= SearchResults_ItemClick;
            searchResults.ItemClick += SearchResults_ItemClick;

            if (recentSearchesAdapter != null)
            {
                recentSearchesAdapter.ItemDelete -= RecentSearchesAdapter_ItemDelete;
                recentSearchesAdapter.ItemDelete += RecentSearchesAdapter_ItemDelete;
            }
        }
    
    
        protected virtual void RemoveEventHandlers()
        {
            searchResults.ItemClick -= SearchResults_ItemClick;

            if (recentSearchesAdapter != null)
            {
                recentSearchesAdapter.ItemDelete -= RecentSearchesAdapter_ItemDelete;
            }
        }


        protected virtual void KeywordEditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            LastSearchTerm = KeywordEditText.Text;
        }


        /// <summary>
        /// The adapter currently attached to the list decides the source. A recent row sends
        /// Firebase key "search_kw_recent" and searches with isSuggestion false. A suggestion row
        /// first sends a pixel click event, then uses key "auto_s_list_select" and isSuggestion
        /// true.
        /// </summary>
        protected void SearchResults_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (sender is ListView list)
            {
                string search;
                bool   isKeywordSearch;
                var    firebaseSearchParams = new Dictionary<object, object>();

                // Reference comparison against the field, so it only matches the adapter instance
                // built by the latest SetupAdapters.
                if (list.Adapter == recentSearchesAdapter)
                {
                    // The list being displayed is the recent searches
                    isKeywordSearch = true;
                    search          = recentSearchesAdapter.RecentSearches[e.Position].SearchTerm;
                }
                else
                {
                    // The list being displayed is the suggestions
                    isKeywordSearch = false;
                    search          = suggestionsAdapter.Suggestions[e.Position];

                    var trackPixelData = new PixelTrackData(PixelTrackType.Search)
                    {
                        EventType  = "click",
                        GroupType  = "suggest",
                        SearchTerm = search ?? string.Empty,
                        TypedSearch = LastSearchTerm ?? string.Empty
                    };

                    _analyticsProvider.PixelSearchTrack(trackPixelData);
                }

                // A null or empty term stops here; for a suggestion row the pixel event has
                // already been sent.
                if (!string.IsNullOrEmpty(search))
                {
                    string search_term_type = isKeywordSearch ? "search_kw_recent" : "auto_s_list_select";

                    // LastSearchTerm is read before the edit text is replaced below, so the event
                    // records what the user typed alongside the term they picked.
                    firebaseSearchParams.Add(_firebaseStrings.SearchTerm, LastSearchTerm ?? string.Empty);
                    firebaseSearchParams.Add(search_term_type, search ?? string.Empty);
                    _analyticsProvider.SendEventToFirebase(_firebaseStrings.Search, firebaseSearchParams);
                    _firebaseSearchEventLogged = true;

                    KeywordEditText.Text = search;
                    // Places the cursor after the last character of the inserted term.
                    KeywordEditText.SetSelection(search.Length);


                    // Not awaited, so the click handler returns at once and any later failure does
                    // not reach it.
                    SearchAsync(search, !isKeywordSearch).FireAndForget();
                }
            }
        }


        /// <summary>
        /// Pushes the ViewModel's latest terms into the existing adapter, switches the list back to
        /// recent searches whenever any adapter is attached, and shows emptyText only when there
        /// are no recent terms.
        /// </summary>
        public void UpdateRecentSearchesAdapter()
        {
            if (recentSearchesAdapter != null)
            {
                recentSearchesAdapter.RecentSearches = ViewModel.RecentSearchTerms;
            }

            if (searchResults?.Adapter != null)
            {
                Activity?.RunOnUiThread(() =>
                {
                    searchResults.Adapter = recentSearchesAdapter;
                });
            }
            if (searchResults?.Adapter == recentSearchesAdapter)
            {
                // A null term list counts as zero, so emptyText is shown.
                if ((ViewModel.RecentSearchTerms?.Count ?? 0) > 0)
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        emptyText.Visibility = ViewStates.Gone;
                    });
                }
                else
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        emptyText.Visibility = ViewStates.Visible;
                    });
                }
            }
        }

        /// <summary>
        /// Posted through RunOnUiThread so it can be called from background continuations; when the
        /// fragment has no Activity, nothing happens.
        /// </summary>
        protected void ShowRecentSearches()
        {
            Activity?.RunOnUiThread(() =>
            {
                searchResults.Adapter = recentSearchesAdapter;
                RecentSearchesLabel.Visibility = ViewStates.Visible;
            });
        }

        /// <summary>
        /// emptyText is hidden too, because the "no recent searches" text does not apply to the
        /// suggestions list.
        /// </summary>
        protected void ShowSuggestionResults()
        {
            Activity?.RunOnUiThread(() =>
            {
                searchResults.Adapter = suggestionsAdapter;
                RecentSearchesLabel.Visibility = ViewStates.Gone;
                emptyText.Visibility = ViewStates.Gone;
            });
        }
    
        /// <summary>
        /// True when at least one installed activity handles the speech-recognition intent; flags 0
        /// applies no extra filtering. Rechecked on every resume.
        /// </summary>
        private bool CheckRecognitionServiceExists()
        {
            return Activity.PackageManager.QueryIntentActivities(new Intent(RecognizerIntent.ActionRecognizeSpeech), 0).Count() > 0;
        }

        /// <summary>
        /// Suggestions are fetched only when the "AutoSearchSuggestions" feature is on; otherwise
        /// ViewModel.SearchResults keeps its earlier value. For example, empty text shows the
        /// recent list, and results that fill no suggestion rows also fall back to it.
        /// </summary>
        protected async Task KeywordChanged()
        {
            if (ClientSession.Current.FeatureIncluded("AutoSearchSuggestions"))
            {
                await ViewModel.GetSearchSuggestionsAsync(KeywordEditText?.Text);
            }

            if (ViewModel.SearchResults == null || KeywordEditText?.Text?.Length == 0)
            {
                // Unlike ShowRecentSearches, these assignments run directly on the thread that
                // continues after the await.
                searchResults.Adapter = recentSearchesAdapter;
                RecentSearchesLabel.Visibility = ViewStates.Visible;

                if (recentSearchesAdapter.Count == 0)
                {
                    emptyText.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                suggestionsAdapter.UpdateResults(KeywordEditText?.Text, ViewModel.SearchResults, ViewModel.RecommendedItems);

                if (suggestionsAdapter.Count == 0)
                {
                    ShowRecentSearches();
                }
                else
                {
                    ShowSuggestionResults();
                }

                // Tagged only when the suggestions branch ran, not when empty text or missing
                // results chose recent searches.
                _analyticsProvider.TagEvent("Triggered Search Autocomplete");
            }
        }

        /// <summary>
        /// The delete is awaited before the refresh, so the rebuilt list no longer contains the
        /// removed term.
        /// </summary>
        protected async void RecentSearchesAdapter_ItemDelete(object sender, RecentSearch e)
        {
            await ViewModel.ClearRecentSearchAsync(e.SearchTerm);

            var firebaseSearchParams = new Dictionary<object, object>();
            firebaseSearchParams.Add("search_kw_delete", e.SearchTerm);
            _analyticsProvider.SendEventToFirebase(_firebaseStrings.Search, firebaseSearchParams);

            UpdateRecentSearchesAdapter();
        }

        /// <summary>
        /// Fills the edit text with the chosen completion and moves the cursor to its end, without
        /// starting a search.
        /// </summary>
        protected void SuggestionsAdapter_ItemAutocompleteSelected(object sender, string e)
        {
            if (KeywordEditText != null)
            {
                KeywordEditText.Text = e;
                KeywordEditText.SetSelection(e.Length);
            }
        }

        public async Task SaveSearchAsync()
        {
            // Empty text is not saved; the save goes through TaskRunner.RunSafe.
            if (ViewModel != null && KeywordEditText != null && !KeywordEditText.Text.IsNullOrEmpty())
            {
                await TaskRunner.RunSafe(ViewModel.SaveRecentSearchAsync(KeywordEditText.Text)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only keywords are ignored. The save is awaited before the
        /// recent list is refreshed, so the new term appears in it, and the search message is
        /// published afterwards without being awaited.
        /// </summary>
        public async Task SearchAsync(string keyword, bool isSuggestion = false)
        {
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                HideKeyboard();

                LastSearchTerm = keyword;

                if (!_firebaseSearchEventLogged)
                {
                    var firebaseSearchParams = new Dictionary<object, object>();
                    firebaseSearchParams.Add("search_box", "open");
                    firebaseSearchParams.Add(_firebaseStrings.SearchTerm, LastSearchTerm);
                    _analyticsProvider.SendEventToFirebase(_firebaseStrings.Search, firebaseSearchParams);
                }

                _firebaseSearchEventLogged = false;


                // Outside customer mode the fragment removes itself with a fade, posted to the UI
                // thread.
                if (DeviceDetail.Current.Client.AppMode != AppMode.Customer)
                {
                    // Call on the UI thread to remove the view - animation issues
                    Activity.RunOnUiThread(() =>
                    {
                        var fragTransaction = Activity.SupportFragmentManager.BeginTransaction();
                        fragTransaction.SetTransition(FragmentTransaction.TransitFragmentFade);
                        fragTransaction.Remove(this);
                        Activity.SupportFragmentManager.CommitTransactionSafely(fragTransaction);
                    });
                }

                await ViewModel.SaveRecentSearchAsync(keyword);

                UpdateRecentSearchesAdapter();

                // Records which list was visible so that the next SetupAdapters can restore it.
                _isSearchFromSuggestion = searchResults.Adapter == suggestionsAdapter;
                MessageHub.Current.PublishAsync(new PerformKeywordSearchMessage(keyword, null, SearchType.Keyword, isSuggestion));
            }
        }


        /// <summary>
        /// Returning false leaves the touch unconsumed, so the view's normal touch handling
        /// continues; subclasses can override this.
        /// </summary>
        public virtual bool OnTouch(View v, MotionEvent e)
        {
            return false;
        }
    }
}
