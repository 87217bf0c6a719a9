/*
 * Abstract base for fragments that share a keyword search bar above a navigation or category view,
 * with voice, barcode and visual search entry points. Subclasses assign the view properties and
 * the ShowKeywordSearchAdapter, ShowNavigationAdapter and OnSearchFocus actions. OnResume attaches
 * the click, text and focus handlers and OnPause detaches them, so the views must be set before
 * the fragment resumes. Focus on the search box subscribes RefreshAdapter to
 * KeywordSearchViewModel property changes, and losing focus, pausing or stopping removes those
 * subscriptions. Typed text requests suggestions, the search key or Enter runs a search, and the
 * camera, photos and barcode buttons publish messenger messages for other code to handle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Speech;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.Button;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Interfaces;
using TelmeZo;
using TelmeZo.Messages;
using TelmeZo.Models;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.VisualSearch;
using AlmeTix.Shared.ViewModels.Interfaces;
using Xamarin.Forms.Platform.Android;
using static Android.Views.View;
using Keycode = Android.Views.Keycode;

namespace Next.Droid.Fragments.NewMenuLayout
{
    /// <summary>
    /// T is the page's own view model and is created lazily through the ViewModel property;
    /// KeywordSearchViewModel is a second view model that belongs to the search bar.
    /// </summary>
    public abstract class BaseNMLFragment<T> : BaseFragment where T : class, IBaseViewModel
    {
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private T _viewModel;
        private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();
        private readonly IAndroidButtonStyleApplicator _androidButtonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _androidViewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly IControlStyleProvider _controlStyleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        protected ITinyMessengerHub MessengerHub { get; } = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        protected IColorResources ColorResources { get; } = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IKeyboardService _keyboardService = Ioc.Default.GetRequiredService<IKeyboardService>(); 

        /// <summary>
        /// This is the request code passed to StartActivityForResult for speech recognition;
        /// OnActivityResult compares against it to tell voice results apart from other activity
        /// results.
        /// </summary>
        private const int SpeechToTextRequestCode = 9342;

        /// <summary>
        /// The value is recomputed on every resume, so a speech recognizer installed or removed
        /// while the fragment was paused is noticed when it returns.
        /// </summary>
        private bool _recognitionServiceAvailable;

        /// <summary>
        /// When true, RefreshAdapter shows the keyword search adapter even if there are no recent
        /// search terms.
        /// </summary>
        protected abstract bool IsKeywordSearchActive { get; }

        public KeywordSearchViewModel KeywordSearchViewModel
        {
            get; 
            set;
        }

        #region Search Bar Related Views

        /// <summary>
        /// A divider to separate the search UI from the nav / grid stuff below
        /// </summary>
        public View Separator
        {
            get; set;
        }

        protected ConstraintLayout ContainerLayout
        {
            get; set;
        }

        protected TextView RecentSearchesHeaderTextView
        {
            get;
            set;
        }

        protected EditText SearchEditText
        {
            get;
            set;
        }

        protected ImageButton CancelSearchImageButton
        {
            get;
            set;
        }

        protected ImageButton BarcodeScannerImageButton
        {
            get;
            set;
        }

        protected ImageButton CameraImageButton
        {
            get;
            set;
        }

        protected ImageButton MicrophoneImageButton
        {
            get;
            set;
        }

        protected LinearLayout CustomSearchBar
        {
            get;
            set;
        }

        protected ImageView SearchIcon
        {
            get;
            set;
        }

        protected LinearLayout VisualSearchToolbar
        {
            get;
            set;
        }

        protected MaterialButton VisualSearchCameraButton
        {
            get;
            set;
        }

        protected MaterialButton VisualSearchPhotosButton
        {
            get;
            set;
        }

        /// <summary>
        /// As the user types & enters search suggestions, this action displays the keyword search adapter
        /// </summary>
        protected Action ShowKeywordSearchAdapter
        {
            get; set;
        }

        // Used to toggle between the keyword search adapter or the nav->category grid
        protected Action ShowNavigationAdapter
        {
            get; set;
        }

        protected Action<bool> OnSearchFocus
        {
            get; set;
        }
        #endregion

        public T ViewModel
        {
            get 
            {
                // The view model is constructed on first read unless one was already assigned
                // through the setter.
                _viewModel ??= Ioc.Default.Construct<T>();
                return _viewModel;
            }
            set => _viewModel = value;
        }

        /// <summary>
        /// Because the method is async void, Android continues through the lifecycle before the
        /// view model's initialisation has completed.
        /// </summary>
        public override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A new search view model is created on every OnCreate, including when the fragment is
            // recreated from saved state.
            KeywordSearchViewModel = _serviceProvider.Construct<KeywordSearchViewModel>();

            // A null bundle means this is a first creation, so full initialisation runs; a
            // restored fragment instead asks its view model to prepare for reuse.
            if (savedInstanceState == null)
            {
                await ViewModel.InitAsync();
            }
            else
            {
                await ViewModel.PrepareForReUse();
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            _recognitionServiceAvailable = CheckRecognitionServiceExists();

            // Each subscription here is matched by an unsubscription in OnPause; every view
            // property used below must already be assigned, or a NullReferenceException is thrown.
            BarcodeScannerImageButton.Click += BarcodeScannerButton_Click;
            CameraImageButton.Click += CameraIcon_Click;
            MicrophoneImageButton.Click += MicrophoneButton_Click;

            SearchEditText.EditorAction += SearchEditText_EditorAction;
            SearchEditText.TextChanged += SearchEditText_TextChanged;
            SearchEditText.FocusChange += SearchEditText_FocusChange;

            CancelSearchImageButton.Click += CancelSearchImageButton_Click;

            VisualSearchCameraButton.Click += CameraButton_Click;
            VisualSearchPhotosButton.Click += PhotosButton_Click;

            // OnSearchFocus is a multicast delegate, so += chains SearchEditTextOnFocus after any
            // handler the subclass has already assigned.
            OnSearchFocus += SearchEditTextOnFocus;

            // Keyboard height is only needed to position the visual search toolbar, so the
            // listener is attached only when that feature is on; OnPause checks the same flag
            // before detaching it.
            if (this._featureService.IsFeatureActive("VisualSearch"))
            {
                this._keyboardService.KeyboardHeightDidChange += this.KeyboardHeightChanged;
            }

            // Initialisation is started without waiting so that resuming is not delayed; the
            // recent-searches header then starts hidden and receives its translated text.
            KeywordSearchViewModel.InitAsync().FireAndForget();

            ShowRecentSearchesHeader(showRecentSearchesHeader: false);

            SetUpRecentSearchesHeaderUi();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // ApplyStyles dereferences the search views, so they must be assigned by the time
            // base.OnViewCreated returns.
            ApplyStyles();
        }

        protected virtual void ApplyStyles()
        {
            this._androidViewStyleApplicator.ApplyStyle(this.CustomSearchBar, "NMLSearchBar");
            // The same named style is read here as well, so that its TextColor, when present, can
            // be applied to the hint text.
            var labelStyle = this._controlStyleProvider.GetStyle<LabelControlStyle>("NMLSearchPlaceholderLabel");
            this._androidLabelStyleApplicator.ApplyStyle(this.SearchEditText, "NMLSearchPlaceholderLabel");
            if (labelStyle.TextColor.HasValue)
            {
                this.SearchEditText.SetHintTextColor(labelStyle.TextColor.Value.ToAndroid());
            }
            // Typed text always uses the primary text colour, whatever the placeholder style
            // specifies.
            this.SearchEditText.SetTextColor(this.ColorResources.TextPrimaryColor.ToAndroid());

            Separator.SetBackgroundColor(ColorResources.OtherDividerColor.ToAndroid());
            _androidLabelStyleApplicator.ApplyStyle(RecentSearchesHeaderTextView, "RecentSearchesHeaderLabel");
            RecentSearchesHeaderTextView.SetBackgroundColor(ColorResources.BackgroundDefaultColor.ToAndroid());

            // The visual search toolbar and its buttons are styled only when that feature is
            // active.
            if (this._featureService.IsFeatureActive("VisualSearch"))
            {
                this._androidViewStyleApplicator.ApplyStyle(this.VisualSearchToolbar, "VisualSearchToolbarView");
                this._androidButtonStyleApplicator.ApplyStyle(this.VisualSearchCameraButton, "VisualSearchToolbarButton");
                this._androidButtonStyleApplicator.ApplyStyle(this.VisualSearchPhotosButton, "VisualSearchToolbarButton");
            }
        }
        private void RefreshAdapter()
        {
            // This runs on view model property changes while the box has focus; the keyword
            // adapter appears only when there is something to show, such as one saved term or an
            // active keyword search.
            if (KeywordSearchViewModel.RecentSearchTerms.Count > 0 || IsKeywordSearchActive)
            {
                ShowKeywordSearchAdapter?.Invoke();
            }
        }

        private void SearchEditText_FocusChange(object sender, FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                // RefreshAdapter is subscribed on each focus gain and removed on focus loss,
                // OnPause and OnStop, so the watcher is not left attached after the user leaves
                // the search box.
                KeywordSearchViewModel.WatchProperty(nameof(KeywordSearchViewModel.RecentSearchTerms), RefreshAdapter);
                KeywordSearchViewModel.WatchProperty(nameof(KeywordSearchViewModel.SearchResults), RefreshAdapter);
                OnSearchFocus?.Invoke(true);
                ShowKeywordSearchAdapter?.Invoke();
                ToggleIcons(true);
            }
            else
            {
                KeywordSearchViewModel.UnwatchProperty(nameof(KeywordSearchViewModel.RecentSearchTerms), RefreshAdapter);
                KeywordSearchViewModel.UnwatchProperty(nameof(KeywordSearchViewModel.SearchResults), RefreshAdapter);
                OnSearchFocus?.Invoke(false);
                ShowNavigationAdapter?.Invoke();
                ShowRecentSearchesHeader(false);
                ToggleIcons(false);
            }
        }

        // As this is a new fragment we must unwatch before leaving or we stack watchers and will display multiple adapters.
        public override void OnStop()
        {
            base.OnStop();
            KeywordSearchViewModel.UnwatchProperty(nameof(KeywordSearchViewModel.RecentSearchTerms), RefreshAdapter);
            KeywordSearchViewModel.UnwatchProperty(nameof(KeywordSearchViewModel.SearchResults), RefreshAdapter);
        }

        // Enables the editText to lose focus.
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            OnSearchFocus?.Invoke(false);
        }

        public override void OnPause()
        {
            base.OnPause();

            BarcodeScannerImageButton.Click -= BarcodeScannerButton_Click;
            CameraImageButton.Click -= CameraIcon_Click;
            MicrophoneImageButton.Click -= MicrophoneButton_Click;

            SearchEditText.EditorAction -= SearchEditText_EditorAction;
            SearchEditText.TextChanged -= SearchEditText_TextChanged;
            SearchEditText.FocusChange -= SearchEditText_FocusChange;

            CancelSearchImageButton.Click -= CancelSearchImageButton_Click;

            OnSearchFocus -= SearchEditTextOnFocus;

            VisualSearchCameraButton.Click -= CameraButton_Click;
            VisualSearchPhotosButton.Click -= PhotosButton_Click;

            if (this._featureService.IsFeatureActive("VisualSearch"))
            {
                this._keyboardService.KeyboardHeightDidChange -= this.KeyboardHeightChanged;
            }

            KeywordSearchViewModel.UnwatchProperty(nameof(KeywordSearchViewModel.RecentSearchTerms), RefreshAdapter);
            KeywordSearchViewModel.UnwatchProperty(nameof(KeywordSearchViewModel.SearchResults), RefreshAdapter);
        }

        public virtual void SearchEditTextOnFocus(bool searchActive)
        {
            // Deactivating hides the keyboard and the header, then clears focus; when the box held
            // focus, ClearFocus raises SearchEditText_FocusChange with HasFocus false, which runs
            // that method's unfocus path as well.
            if (!searchActive)
            {
                HideKeyboard();
                ShowRecentSearchesHeader(showRecentSearchesHeader: false);
                SearchEditText.ClearFocus();
            }
            else
            {
                // Activating only records an analytics event; the icon change below applies in
                // both cases.
                _analytics.SendEventToFirebase(_firebaseStrings.Search, "search_box", "open");
            }

            ToggleIcons(searchActive);
        }

        public void Search(string keyword, bool isSuggestion = false)
        {
            // Blank or whitespace-only keywords are ignored; otherwise the term is saved to recent
            // searches without waiting, and then the search runs.
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                KeywordSearchViewModel.SaveRecentSearchAsync(keyword).FireAndForget();
                KeywordSearchViewModel.PerformSearch(keyword, isSuggestion);
            }
        }

        public void MicrophoneButton_Click(object sender, EventArgs e)
        {
            // A toast is shown both when no recognizer was found at resume and when starting the
            // recognizer activity throws.
            if (_recognitionServiceAvailable)
            {
                try
                {
                    Intent speechRecognizerIntent = new Intent(Android.Speech.RecognizerIntent.ActionRecognizeSpeech);
                    // The current culture name, e.g. "en-GB", is passed as the language
                    // extra.
                    speechRecognizerIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                    speechRecognizerIntent.PutExtra(RecognizerIntent.ExtraLanguage, CultureInfo.CurrentCulture.Name);
                    StartActivityForResult(speechRecognizerIntent, SpeechToTextRequestCode);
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

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // On success, the first recognised phrase fills the box with the cursor at its end;
            // for example, results ["red shoes", "bed shoes"] give "red shoes", and a missing list
            // gives empty text. Setting Text raises TextChanged, which fetches suggestions.
            // Cancelled speech requests are dropped, and other request codes go to the base
            // handler.
            if(requestCode == SpeechToTextRequestCode && resultCode == Result.Ok)
            {
                SearchEditText.Text = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults)?.ToList().ElementAtOrDefault(0) ?? string.Empty;
                SearchEditText.SetSelection(SearchEditText.Text.Length);
                SearchEditText.RequestFocus();
            }
            else if(requestCode != SpeechToTextRequestCode)
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        public bool CheckRecognitionServiceExists()
        {
            var intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            // This counts the activities that can handle the speech intent; zero means no
            // installed activity resolves it. It needs the fragment to be attached to an Activity.
            IList<ResolveInfo> activities = Activity.PackageManager.QueryIntentActivities(intent, 0);
            return activities.ToList().Count > 0;
        }

        public void BarcodeScannerButton_Click(object sender, EventArgs e)
        {
            // The scanner is opened by whichever subscriber handles BarcodeScannerMessage; the
            // publish is not waited on.
            MessengerHub.PublishAsync(new BarcodeScannerMessage());
            _analytics.SendEventToFirebase(_firebaseStrings.Search, "search_barcode", "Open");
        }
        public void CameraIcon_Click(object sender, EventArgs e)
        {
            // The search bar's camera icon sends a message with no source type, while the two
            // visual search toolbar buttons below specify Camera or Photos.
            MessengerHub.PublishAsync(new VisualSearchMessage());
            VisualSearchAnalytics.TrackVisualSearchStart(this._analytics, VisualSearchIcon.All);
        }
        public void CameraButton_Click(object sender, EventArgs e)
        {
            MessengerHub.PublishAsync(new VisualSearchMessage(VisualSearchSourceType.Camera));
            VisualSearchAnalytics.TrackVisualSearchStart(this._analytics, VisualSearchIcon.Camera);
        }
        public void PhotosButton_Click(object sender, EventArgs e)
        {
            MessengerHub.PublishAsync(new VisualSearchMessage(VisualSearchSourceType.Photos));
            VisualSearchAnalytics.TrackVisualSearchStart(this._analytics, VisualSearchIcon.Photos);
        }

        public void SearchEditText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both branches show the keyword adapter and request suggestions; an empty box
            // requests them with an empty string and restores the idle icons in place of the
            // cancel button.
            if (e.Text.ToString().Length != 0)
            {
                ToggleIcons(true);
                ShowKeywordSearchAdapter?.Invoke();
                KeywordSearchViewModel.GetSearchSuggestionsAsync(SearchEditText.Text).FireAndForget();
            }
            else
            {
                ToggleIcons(false);
                ShowKeywordSearchAdapter?.Invoke();
                KeywordSearchViewModel.GetSearchSuggestionsAsync(string.Empty).FireAndForget();
            }
        }

        public void SearchEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // The search accepts the keyboard's search action or a hardware Enter key-down; the
            // null-conditional checks cover actions that arrive with no key event.
            if (e.ActionId == ImeAction.Search ||
               (e.Event?.KeyCode == Keycode.Enter &&
                e.Event?.Action == KeyEventActions.Down))
            {
                if (!string.IsNullOrEmpty(SearchEditText.Text))
                {
                    Search(SearchEditText.Text);
                }
            }
        }

        public void CancelSearchImageButton_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which shows the keyword adapter, and
            // ClearFocus then runs the unfocus path; ShowNavigationAdapter is called last, so the
            // navigation view ends up on screen.
            ToggleIcons(false);
            HideKeyboard();
            SearchEditText.Text = string.Empty;
            SearchEditText.ClearFocus();
            ShowNavigationAdapter?.Invoke();
        }

        public void ToggleIcons(bool searchOnFocus)
        {
            // While searching, only the cancel button is shown; when idle, the microphone is
            // shown, and the barcode and camera buttons appear only if their features are on. For
            // example, idle with BarcodeScanner on and VisualSearch off leaves the microphone and
            // barcode visible and hides cancel and camera.
            MicrophoneImageButton.Visibility = searchOnFocus ? ViewStates.Gone : ViewStates.Visible;
            CancelSearchImageButton.Visibility = !searchOnFocus ? ViewStates.Gone : ViewStates.Visible;
            BarcodeScannerImageButton.Visibility = _featureService.IsFeatureActive("BarcodeScanner")
                                                    ? searchOnFocus ? ViewStates.Gone : ViewStates.Visible
                                                    : ViewStates.Gone;
            CameraImageButton.Visibility = _featureService.IsFeatureActive("VisualSearch")
                                            ? searchOnFocus ? ViewStates.Gone : ViewStates.Visible
                                            : ViewStates.Gone;
        }

        public void ShowRecentSearchesHeader(bool showRecentSearchesHeader)
        {
            if (RecentSearchesHeaderTextView != null)
            {
                RecentSearchesHeaderTextView.Visibility = showRecentSearchesHeader ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void SetUpRecentSearchesHeaderUi()
        {
            if (RecentSearchesHeaderTextView != null)
            {
                // The header text is passed through the translation provider on every resume.
                RecentSearchesHeaderTextView.Text = _translationProvider.Translate("Recent Searches");
            }
        }

        private void KeyboardHeightChanged(object sender, KeyboardHeightChangeEventArgs e)
        {
            // View changes are marshalled onto the UI thread through the host activity.
            this.Activity.RunOnUiThread(() =>
            {
                // A positive height shows the visual search toolbar just above the keyboard; zero
                // or less hides the toolbar and resets its bottom margin.
                if (e.KeyboardHeight > 0)
                {
                    if (this.VisualSearchToolbar.LayoutParameters != null &&
                        this.VisualSearchToolbar.LayoutParameters is ConstraintLayout.LayoutParams layoutParams)
                    {
                        int bottomNavBarHeight = 0;
                        // Inside the tabbed start activity, the bottom navigation bar already
                        // takes up space, so its height is subtracted from the margin.
                        if (this.Activity is Activities.Start.StartTabbedActivity activity)
                        {
                            bottomNavBarHeight = this.Resources.GetDimensionPixelSize(this.Resources.GetIdentifier("design_bottom_navigation_height", "dimen",
                                    activity.Application.PackageName));
                        }

                        this.VisualSearchToolbar.Visibility = ViewStates.Visible;
                        // KeyboardHeight is scaled by display density, so it is treated as
                        // density-independent units; for example, 300 at density 2.75 gives 825
                        // px, and subtracting a 154 px bottom bar leaves a 671 px bottom margin.
                        layoutParams.SetMargins(0, 0, 0, (int)(e.KeyboardHeight * this.Context.Resources.DisplayMetrics.Density) - bottomNavBarHeight);

                        // Reassigning LayoutParameters and requesting layout applies the changed
                        // margin.
                        this.VisualSearchToolbar.LayoutParameters = layoutParams;
                        this.VisualSearchToolbar.RequestLayout();
                    }
                }
                else
                {
                    if (this.VisualSearchToolbar.LayoutParameters != null &&
                        this.VisualSearchToolbar.LayoutParameters is ConstraintLayout.LayoutParams layoutParams)
                    {
                        this.VisualSearchToolbar.Visibility = ViewStates.Gone;
                        layoutParams.SetMargins(0, 0, 0, 0);

                        this.VisualSearchToolbar.LayoutParameters = layoutParams;
                        this.VisualSearchToolbar.RequestLayout();
                    }
                }
            });
        }
    }
}
