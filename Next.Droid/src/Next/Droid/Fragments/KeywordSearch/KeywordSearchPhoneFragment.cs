/*
 * Runs the phone keyword search screen. It finds the layout's views, styles them, and attaches
 * text, focus, editor, click and touch handlers to one shared keyword field whose changes feed the
 * base fragment's search. The field _searchIconName holds either the back drawable or the search
 * drawable, and the touch, focus, pause, back and click paths set it before calling
 * SetSearchButtonImageSource to redraw the button. When the "AndroidTabBar" feature is active, the
 * button moves keyboard focus in and out of the field; otherwise it sends a back press to the
 * start activity. A voice result is written into the field and searched, and a one-shot flag stops
 * the next OnResume from clearing it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Speech;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using TelmeZo.Extensions;
using TinyMessenger;
using AlmeTix.Android;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.KeywordSearch
{
    public class KeywordSearchPhoneFragment : KeywordSearchBaseFragment, IPersisted
    {
        private const int BackIcon = Resource.Drawable.ic_arrow_back_24dp;
        private const int SearchIcon = Resource.Drawable.TopNav_IC_Search;

        public ImageButton SearchKeywordClose;
        public ImageButton SearchKeywordMicrophone;
        protected LinearLayout searchLayout;
        protected LinearLayout RootLayout;
        protected ImageView searchButton;
        protected View separator;
        protected LinearLayout resultsLayout;
        /// <summary>
        /// Holds a drawable resource id, either BackIcon or SearchIcon; the toggles below compare
        /// against SearchIcon, so any other value would be treated as the back state.
        /// </summary>
        private int _searchIconName;
        /// <summary>
        /// Set only after a successful voice result, then read and reset by the next OnResume, so
        /// it protects the keyword for a single resume.
        /// </summary>
        private bool _keepKeywordOnResume;

        /// <summary>
        /// These labels are translated once, when the fragment instance is constructed, and are not
        /// refreshed afterwards.
        /// </summary>
        private string closeSearchButtonAccessibilityLabel = "Cancel search".Translate();
        private string microphoneSearchButtonAccessibilityLabel = "Microphone search".Translate();
        private string backButtonAccessibilityLabel = "Back".Translate();
        /// <summary>
        /// Every service is resolved at construction with GetRequiredService, which throws if a
        /// service is not registered, so the fragment cannot be built without all of them.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator =
            Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _androidViewStyleApplicator =
            Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly IControlStyleProvider _controlStyleProvider =
            Ioc.Default.GetRequiredService<IControlStyleProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IRealtimePersonalisationService _realtimePersonalisationService =
            Ioc.Default.GetRequiredService<IRealtimePersonalisationService>();

        protected override int LayoutResource => Resource.Layout.search_phone;
        public override bool IsRootPage => true;

        public override void OnCreate(Bundle savedInstanceState)
        {
            Title = string.Empty;
            base.OnCreate(savedInstanceState);
            // Set after base.OnCreate, so this value replaces anything the base setup assigns.
            HidePrimaryNavigation = false;
        }

        /// <summary>
        /// Passed to StartActivityForResult and matched in OnActivityResult to pick out the speech
        /// recogniser's reply.
        /// </summary>
        private static int SpeechToTextRequestCode = 9342;

        /// <summary>
        /// Only registered when the tab bar feature is active. A press on the keyword field focuses
        /// it, shows the keyboard and switches to the back icon. A press on any other registered
        /// view (the root layout) hides the keyboard, clears focus and switches to the search icon.
        /// The touch is still passed to the base handler.
        /// </summary>
        public override bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                if (v.Id == KeywordEditText.Id)
                {
                    _searchIconName = BackIcon;
                    KeywordEditText.RequestFocus();
                    ShowKeyboard();
                }
                else
                {
                    _searchIconName = SearchIcon;
                    HideKeyboard();
                    KeywordEditText.ClearFocus();
                }

                SetSearchButtonImageSource();
            }

            return base.OnTouch(v, e);
        }

        private void SetSearchButtonImageSource()
        {
            // Add manual padding to align icon relative to text, 2.5f theoretically is calculated to the appropriate value
            int padding = (int)Context.ToPixels(_searchIconName == BackIcon ? 2.5f : 0);
            searchButton.SetImageResource(_searchIconName);
            searchButton.SetPadding(padding, padding, padding, padding);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // InitUiReferences has to run first, because the styling, icon and accessibility steps
            // all use the view fields it fills in. The initial icon is SearchIcon with the tab bar
            // and BackIcon without it.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            InitUiReferences(view);
            SetupStyles();
            _searchIconName = _featureService.IsFeatureActive("AndroidTabBar") ? SearchIcon : BackIcon;
            SetSearchButtonImageSource();
            // The results list shows emptyText whenever its adapter has no items.
            searchResults.EmptyView = emptyText;
            SetupAccessibility();

            // The touch listeners are only attached with the tab bar, so OnTouch's icon toggling
            // applies only in that mode. RootLayout may be absent from the layout, hence the null
            // check.
            if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                KeywordEditText.SetOnTouchListener(this);
                RootLayout?.SetOnTouchListener(this);
            }

            return view;
        }

        private void SetupStyles()
        {
            _androidViewStyleApplicator.ApplyStyle(searchLayout, "NMLSearchBar");

            var searchBarStyle = _controlStyleProvider.GetStyle<LabelControlStyle>("NMLSearchPlaceholderLabel");
            _androidLabelStyleApplicator.ApplyStyle(KeywordEditText, "NMLSearchPlaceholderLabel");

            // The hint colour is only overridden when the placeholder style defines a text colour;
            // otherwise the hint keeps the colour it already has.
            if (searchBarStyle.TextColor != null)
            {
                KeywordEditText.SetHintTextColor(searchBarStyle.TextColor.GetValueOrDefault().ToAndroid());
            }

            KeywordEditText.SetTextColor(_colorResources.TextPrimaryColor.ToAndroid());
            separator.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            resultsLayout.SetBackgroundColor(_colorResources.BackgroundDefaultColor.ToAndroid());
        }

        private void SetupAccessibility()
        {
            SearchKeywordClose.ContentDescription = closeSearchButtonAccessibilityLabel;
            SearchKeywordMicrophone.ContentDescription = microphoneSearchButtonAccessibilityLabel;
            searchButton.ContentDescription = backButtonAccessibilityLabel;
        }

        public override void OnResume()
        {
            base.OnResume();
            // An analytics message is published on every resume. The personalisation lookup is
            // fire-and-forget, so resume does not wait for it.
            _messageHub.PublishMessage(new AnalyticsMessage("Search"));
            _realtimePersonalisationService.RetrieveMasIdAsync().FireAndForget();
            // The flag is copied and reset before the UI-thread action is queued, so that action
            // uses this resume's value even if the field is set again before it runs.
            bool keepKeyword = _keepKeywordOnResume;
            _keepKeywordOnResume = false;

            // Without the tab bar, every resume focuses the field and shows the keyboard. With it,
            // focus is left to the user's touch.
            if (!_featureService.IsFeatureActive("AndroidTabBar"))
            {
                Activity.RunOnUiThread(new Action(() =>
                {
                    if (KeywordEditText.RequestFocus())
                    {
                        ShowKeyboard();
                    }
                    // The keyword is cleared on resume, except after a voice search result, so
                    // returning to the screen starts with an empty search.
                    if (!keepKeyword)
                    {
                        KeywordEditText?.EditableText?.Clear();
                    }

                }));
            }
        }

        private void ShowKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(KeywordEditText, ShowFlags.Implicit);
        }

        /// <summary>
        /// Pausing hides the keyboard and resets the icon to SearchIcon before the base pause runs.
        /// </summary>
        public override void OnPause()
        {
            HideKeyboard();
            _searchIconName = SearchIcon;
            SetSearchButtonImageSource();
            base.OnPause();
        }

        public void ClearDownSearch()
        {
            KeywordEditText.Text = string.Empty;
        }

        /// <summary>
        /// Exactly one of the two buttons is shown. For example, the text "ab" has length 2, so
        /// close is visible and the microphone is gone; an empty field shows only the microphone.
        /// </summary>
        protected void UpdateButtonVisibility()
        {
            SearchKeywordClose.Visibility = KeywordEditText.Text.Length > 0 ? ViewStates.Visible : ViewStates.Gone;
            SearchKeywordMicrophone.Visibility = KeywordEditText.Text.Length > 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// The base references are filled first. KeywordEditText is assigned here and is used by
        /// every handler in this class.
        /// </summary>
        protected override void InitUiReferences(View view)
        {
            base.InitUiReferences(view);
            searchLayout = view.FindViewById<LinearLayout>(Resource.Id.search_bar_layout);
            searchButton = view.FindViewById<ImageView>(Resource.Id.search_bar_search_button);
            KeywordEditText = view.FindViewById<EditText>(Resource.Id.keyword_edit_text);
            SearchKeywordClose = view.FindViewById<ImageButton>(Resource.Id.search_keyword_close);
            SearchKeywordMicrophone = view.FindViewById<ImageButton>(Resource.Id.search_keyword_microphone);
            RootLayout = view.FindViewById<LinearLayout>(Resource.Id.search_page_root);
            separator = view.FindViewById<View>(Resource.Id.separator);
            resultsLayout = view.FindViewById<LinearLayout>(Resource.Id.search_bar_layout_results);

            KeywordEditText.Hint = _stringProvider.SearchBarHint;
        }
        /// <summary>
        /// Starts the platform speech recogniser in free-form mode. If no recognition service is
        /// available, or if starting the activity throws, a toast is shown instead.
        /// </summary>
        private void SearchKeywordMicrophone_Click(object sender, EventArgs e)
        {
            if (RecognitionServiceAvailable)
            {
                try
                {
                    Intent intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                    // The current culture name, such as "en-GB", is passed as the language extra.
                    intent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                    intent.PutExtra(RecognizerIntent.ExtraLanguage, CultureInfo.CurrentCulture.Name);
                    StartActivityForResult(intent, SpeechToTextRequestCode);
                }
                catch
                {
                    Toast.MakeText(Context, "Currently Unavailable", ToastLength.Long).Show();
                }
            }
            else
            {
                Toast.MakeText(Context, "Currently Unavailable", ToastLength.Long).Show();
            }
        }


        /// <summary>
        /// For the speech request code, only an Ok result is handled, and any other result for that
        /// code is dropped without reaching the base. All other request codes go to the base.
        /// </summary>
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode == SpeechToTextRequestCode && resultCode == (int)Result.Ok)
            {
                // Only the first recognised phrase is used. A null or empty results list gives an
                // empty string.
                string resultString = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults)?.FirstOrDefault() ?? string.Empty;
                // The flag is set before the text so the OnResume that follows the recogniser's
                // return keeps the keyword. Setting Text raises TextChanged, which updates the
                // buttons and calls KeywordChanged, and SearchAsync then runs as well. The cursor
                // is moved to the end of the text.
                _keepKeywordOnResume = true;
                KeywordEditText.Text = resultString;

                KeywordEditText.SetSelection(KeywordEditText.Text.Length);

                await SearchAsync(KeywordEditText.Text);
            }
            else if (requestCode != SpeechToTextRequestCode)
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        /// <summary>
        /// Each handler added here has a matching removal in RemoveEventHandlers; keep the two
        /// lists in step so handlers are not attached twice.
        /// </summary>
        protected override void AddEventHandlers()
        {
            base.AddEventHandlers();
            searchButton.Click += SearchButtonClick;
            KeywordEditText.TextChanged += KeywordEditText_TextChanged;
            KeywordEditText.FocusChange += KeywordEditText_FocusChange;
            KeywordEditText.EditorAction += KeywordEditText_EditorAction;
            SearchKeywordClose.Click += SearchKeywordClose_Click;
            SearchKeywordMicrophone.Click += SearchKeywordMicrophone_Click;
            searchResults.Touch += SearchResults_Touch;
        }

        protected override void RemoveEventHandlers()
        {
            base.RemoveEventHandlers();
            if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                KeywordEditText.SetOnTouchListener(this);
            }

            searchButton.Click -= SearchButtonClick;
            KeywordEditText.TextChanged -= KeywordEditText_TextChanged;
            KeywordEditText.FocusChange -= KeywordEditText_FocusChange;
            KeywordEditText.EditorAction -= KeywordEditText_EditorAction;
            SearchKeywordClose.Click -= SearchKeywordClose_Click;
            SearchKeywordMicrophone.Click -= SearchKeywordMicrophone_Click;
            searchResults.Touch -= SearchResults_Touch;
        }

        /// <summary>
        /// A null Event gives a null Action, which is not Down, so an editor action without a key
        /// event starts no search.
        /// </summary>
        protected async void KeywordEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            //Search Performed when done is pressed on the keyboard
            if (e.Event?.Action == KeyEventActions.Down)
            {
                await SearchAsync(KeywordEditText.Text);
            }
        }

        /// <summary>
        /// The buttons are updated immediately; the base handler runs only after KeywordChanged
        /// completes.
        /// </summary>
        protected override async void KeywordEditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            UpdateButtonVisibility();
            await KeywordChanged();
            base.KeywordEditText_TextChanged(sender, e);
        }

        /// <summary>
        /// With the tab bar, losing focus resets the icon to SearchIcon; gaining focus changes
        /// nothing here.
        /// </summary>
        private void KeywordEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus && _featureService.IsFeatureActive("AndroidTabBar"))
            {
                _searchIconName = SearchIcon;
                SetSearchButtonImageSource();
            }
        }

        protected void SearchKeywordClose_Click(object sender, EventArgs e)
        {
            // Clearing the editable raises TextChanged, which shows the microphone again and hides
            // this close button.
            KeywordEditText.EditableText.Clear();
        }

        /// <summary>
        /// A press on the results list hides the keyboard and flips the icon between its two
        /// values. Handled stays false so the list still receives the touch for scrolling and item
        /// clicks.
        /// </summary>
        private void SearchResults_Touch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                HideKeyboard();
                _searchIconName = _searchIconName == SearchIcon ? BackIcon : SearchIcon;
                SetSearchButtonImageSource();
            }

            e.Handled = false;
        }

        /// <summary>
        /// From the search icon, this focuses the field, shows the keyboard and switches to the
        /// back icon. From the back icon, it hides the keyboard and clears focus, and it returns to
        /// SearchIcon only when the tab bar is active.
        /// </summary>
        private void HandleSearchIconPressed()
        {
            if (_searchIconName == SearchIcon)
            {
                KeywordEditText.RequestFocus();
                ShowKeyboard();
                _searchIconName = BackIcon;
            }
            else
            {
                HideKeyboard();
                KeywordEditText.ClearFocus();

                if (_featureService.IsFeatureActive("AndroidTabBar"))
                {
                    _searchIconName = SearchIcon;
                }
            }

            SetSearchButtonImageSource();
        }

        /// <summary>
        /// With the tab bar, the button toggles focus. Without it, the button hides the keyboard
        /// and acts as a back press.
        /// </summary>
        private void SearchButtonClick(object sender, EventArgs e)
        {
            if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                HandleSearchIconPressed();
                return;
            }

            //Hide the keyboard if it's displayed
            HideKeyboard();

            //Send us back to the phone list page
            OnBackPressed();
        }

        /// <summary>
        /// Resets button visibility, focus and the icon for the current mode. The back press is
        /// forwarded only when the host is a StartPhoneActivity; any other host gets nothing
        /// further.
        /// </summary>
        public override void OnBackPressed()
        {
            UpdateButtonVisibility();
            KeywordEditText.ClearFocus();
            _searchIconName = _featureService.IsFeatureActive("AndroidTabBar") ? SearchIcon : BackIcon;
            SetSearchButtonImageSource();

            if (Activity is StartPhoneActivity startPhoneActivity)
                startPhoneActivity.OnBackPressed();
        }
    }
}
