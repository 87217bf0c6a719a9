/*
 * Runs the launcher screen where a country or region is chosen before the app continues to
 * SplashActivity. On create it reads the stored preferred country without waiting for the result.
 * When the screen was not opened by the user and a stored or locale-default country exists, that
 * country is selected and the list is never shown. Otherwise the searchable list is built on the
 * UI thread, bound to a lazily created CountrySelectorViewModel. The Selected flags on that
 * model's flat list are the selection state that the adapter, the language dialog and the confirm
 * handler all read and write. Confirm stores the choice in the client session, signs out when the
 * country changed, and hands off to SplashActivity; back cancels.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Interop;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using TelmeZo.ViewModels.International;
using TelmeZo.Services.Interfaces;
using System.Collections.Generic;
using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Adapters.International;
using Next.Droid.Helpers;
using Next.Droid.Activities.Start;
using Next.Droid.Platform.Enumerations;
using Xamarin.Essentials;
using TelmeZo;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Next.Droid.Activities
{
    /// <summary>
    /// The listed configuration changes do not recreate the activity, so rotation and
    /// layout-direction changes keep the built views and view model and arrive in
    /// OnConfigurationChanged instead.
    /// </summary>
    [Activity(Theme = "@style/CountrySelectorTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    public class CountrySelectActivity : Activity, ICountrySelectedListener, View.IOnClickListener
    {
        public const int RequestCode = 117;
        /// <summary>
        /// Comes from the intent extra in OnCreate. It decides whether a stored country skips the
        /// screen, whether back controls show, whether layout direction is set, and the
        /// refreshCache extra passed to SplashActivity.
        /// </summary>
        public bool userInitiatedSelector;

        readonly IAnalyticsService _analytics;
        readonly ITinyMessengerHub _messageHub;
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator;
        readonly IAndroidViewStyleApplicator _viewStyleApplicator;
        readonly IClientSession _clientSession;
        readonly IKeychainService _keychainService;
        readonly ILoggingProvider _loggingProvider;
        readonly Lazy<IUITestBackdoorSetupService> _uiTestBackdoorService;
        readonly ITranslationProvider _translationProvider;
        readonly ITypefaceProvider _typefaceProvider;
        readonly IAndroidButtonStyleApplicator _buttonStyleApplicator;
        readonly ILocale _locale;
        readonly ICountryProvider _countryProvider;
        readonly IAppValueProvider _valueProvider;

        /// <summary>
        /// Created on first access to ViewModel, and Init receives userInitiatedSelector at that
        /// moment. Later changes to the flag are not seen by the view model.
        /// </summary>
        CountrySelectorViewModel viewModel;
        public CountrySelectorViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = new CountrySelectorViewModel();
                    viewModel.Init(userInitiatedSelector);
                }
                return viewModel;
            }
        }

        ConstraintLayout rootConstraintLayout;
        RecyclerView countryRecyclerView;
        CountrySelectorAdapter countrySelectorAdapter;
        Button confirmButton;
        TextView clearTextView;
        EditText editTextView;
        ImageView searchImageIcon;
        Country selectedCountry;
        AlertDialog.Builder languageDialogBuilder;
        ImageView backIconImageView;
        View backButtonWrapper;
        TextView selectCountryTextView;
        View _toolBarView;

        /// <summary>
        /// Set once a language is confirmed in SelectLanguage_Click. After that, configuration
        /// changes no longer re-filter or re-scroll the list.
        /// </summary>
        bool isTrasitioning;
        /// <summary>
        /// Only assigned when the user opened the selector, so it stays false on the launch path.
        /// </summary>
        bool isRightToLeft;

        /// <summary>
        /// GetRequiredService throws when a service is not registered, so constructing the activity
        /// fails if any of these is missing from the shared container.
        /// </summary>
        public CountrySelectActivity()
        {
            _analytics = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAnalyticsService>();
            _messageHub = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITinyMessengerHub>();
            _labelStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
            _viewStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
            _clientSession = AlmeTix.Shared.Ioc.Default.GetRequiredService<IClientSession>();
            _keychainService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IKeychainService>();
            _loggingProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ILoggingProvider>();
            _uiTestBackdoorService = AlmeTix.Shared.Ioc.Default.GetRequiredService<Lazy<IUITestBackdoorSetupService>>();
            _translationProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITranslationProvider>();
            _typefaceProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITypefaceProvider>();
            _buttonStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
            _locale = AlmeTix.Shared.Ioc.Default.GetRequiredService<ILocale>();
            _countryProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ICountryProvider>();
            _valueProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAppValueProvider>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Stopped in OnResume, so it measures creation up to the screen resuming.
            _loggingProvider.StartTimerAction("Timer.Settings.CountrySelectorLoad.FullyLoaded");

            // A failure in event tracking is swallowed so it cannot stop the screen from being
            // created.
            try
            {
                _loggingProvider.TrackEvent("CountrySelectActivity.OnCreate", this.GetType().Name);
            }
            catch { }

            // Must come before the first ViewModel access on the next line, because the getter
            // passes this flag to Init.
            userInitiatedSelector = Intent.GetBooleanExtra("userInitiatedSelector", false);
            ViewModel.ScreenName = "My Account";

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_country_selector);

            RequestedOrientation = GetAppOrientation();
            // Returns without waiting; the view layout or the hand-off to SplashActivity happens
            // later in the lookup's continuation.
            CheckForPrefCountry();
            SetLayoutDirection();
        }

        protected override void OnResume()
        {
            base.OnResume();
            _loggingProvider.StopTimerAction("Timer.Settings.HomepageToCountrySelector.FullyLoaded");
            _loggingProvider.StopTimerAction("Timer.Settings.CountrySelectorLoad.FullyLoaded");
        }

        void SetLayoutDirection()
        {
            if (userInitiatedSelector)
            {
                // The locale tags are used only for their text direction: "ar" gives
                // right-to-left, "en" left-to-right. A missing country or language counts as not
                // right-to-left, so it falls back to "en".
                var newLocale = _clientSession.Country?.SelectedLanguage?.IsRightToLeft == true ? "ar" : "en";
                isRightToLeft = _clientSession.Country?.SelectedLanguage?.IsRightToLeft == true;
                Resources.Configuration.SetLayoutDirection(new Java.Util.Locale(newLocale));
            }
        }

        /// <summary>
        /// Touches views, so it must run on the UI thread; CheckForPrefCountry calls it through
        /// RunOnUiThread. The view fields stay null until it runs.
        /// </summary>
        void InitUiElements()
        {
            rootConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.root_constraintlayout);
            _toolBarView = FindViewById<View>(Resource.Id.tool_bar_view);
            clearTextView = FindViewById<TextView>(Resource.Id.closeTextView);
            searchImageIcon = FindViewById<ImageView>(Resource.Id.search_image_icon);
            editTextView = FindViewById<EditText>(Resource.Id.country_search_edittext);

            countryRecyclerView = FindViewById<RecyclerView>(Resource.Id.country_recyclerview);
            countryRecyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            backIconImageView = FindViewById<ImageView>(Resource.Id.back_icon_image_view);
            backButtonWrapper = FindViewById(Resource.Id.back_btn_wrapper);
            confirmButton = FindViewById<Button>(Resource.Id.confirmButton);
            selectCountryTextView = FindViewById<TextView>(Resource.Id.select_country_textview);

            backButtonWrapper.ContentDescription = _translationProvider.Translate("Back");
            confirmButton.Text = _translationProvider.Translate("Confirm");
            selectCountryTextView.SetText(_translationProvider.Translate("Select Country / Region"), TextView.BufferType.Normal);

            SetSearchImage();

            clearTextView.SetOnClickListener(this);
            confirmButton.SetOnClickListener(this);
            backButtonWrapper.SetOnClickListener(this);

            // Removing before adding keeps SortList attached once, even if this method runs again.
            editTextView.TextChanged -= SortList;
            editTextView.TextChanged += SortList;

            rootConstraintLayout.Animate().Alpha(1.0f).SetDuration(300);

            // Back controls are hidden on the launch path; the hardware back key still goes to
            // CancelSelection.
            if (!userInitiatedSelector)
            {
                backIconImageView.Visibility = Android.Views.ViewStates.Gone;
                backButtonWrapper.Visibility = Android.Views.ViewStates.Gone;
            }

            if (isRightToLeft)
            {
                // Mirrors the search and back icons horizontally so they point the right way in a
                // right-to-left layout.
                searchImageIcon.RotationY = 180;
                backIconImageView.RotationY = 180;
            }

            _viewStyleApplicator.ApplyStyle(_toolBarView, "CountrySelectorNavigationView");
            _buttonStyleApplicator.ApplyStyle(confirmButton, "PrimaryPushButton");
            _labelStyleApplicator.ApplyStyle(selectCountryTextView, "CountrySelectorNavigationLabel");
            editTextView.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            clearTextView.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            if (!isTrasitioning)
            {
                // The view may not exist yet if the list hasn't been built, hence the null check.
                // A non-empty filter is reapplied before scrolling back to the selection.
                if (editTextView != null && !editTextView.Text.IsNullOrEmpty())
                {
                    SortList(null, null);
                }

                ScrollToSelectedCountry();
            }
        }

        /// <summary>
        /// Both the TextChanged event and OnConfigurationChanged (with null arguments) call this;
        /// the arguments are ignored. Typing "fr" filters the model and shows the clear control;
        /// emptying the box hides it again. The adapter is then told its whole data set changed.
        /// </summary>
        void SortList(object sender, TextChangedEventArgs e)
        {
            ViewModel.UpdateSearchList(editTextView.Text);

            if (editTextView?.Text?.Length > 0 && clearTextView != null)
            {
                clearTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                clearTextView.Visibility = ViewStates.Gone;
            }
            countrySelectorAdapter?.NotifyDataSetChanged();
        }

        void SetSearchImage()
        {
            searchImageIcon.SetImageResource(Resource.Drawable.Search);
        }

        void InitCountryRecyclerView()
        {
            // The activity is passed as the ICountrySelectedListener whose CountrySelected the
            // adapter can call.
            countrySelectorAdapter = new CountrySelectorAdapter(ViewModel, this);
            countryRecyclerView.SetAdapter(countrySelectorAdapter);

            ScrollToSelectedCountry();
        }

        void ScrollToSelectedCountry()
        {
            // Errors are swallowed, including the call on countryRecyclerView itself when the list
            // has not been built yet. If the list is null the index is 0, but an adapter count of
            // 0 still blocks the scroll.
            try
            {
                // -1 if no row is selected.
                int selectedIndex = ViewModel.CountriesFlatListWithHeaders?.IndexOf(ViewModel.CountriesFlatListWithHeaders?.FirstOrDefault(c => c.Selected)) ?? 0;

                // Scrolling happens only when the index is a valid item position in the adapter.
                if (selectedIndex >= 0 && selectedIndex < (countryRecyclerView.GetAdapter()?.ItemCount ?? 0))
                {
                    countryRecyclerView?.ScrollToPosition(selectedIndex);
                }
            }
            catch { }
        }

        void CheckForPrefCountry()
        {
            // ContinueWith runs this continuation on a thread-pool thread, which is why the list
            // setup below is sent back with RunOnUiThread.
            _keychainService.GetUserPreferredCountry().ContinueWith(res =>
           {
               // A stored country is only used when the app opened the screen itself; when the
               // user opened it, the list is always shown.
               if (res.Result != null && !userInitiatedSelector)
               {
                   // Selected as on the other paths, so the services are set up for the country.
                   selectedCountry = _countryProvider.FixCountry(res.Result);
                   ViewModel.SelectCountry(selectedCountry);
                   InitSplash(selectedCountry);
                   return;
               }
               else if (!userInitiatedSelector)
               {
                   // Falls back to a country matched from the device locale's country and language
                   // codes; a null result shows the list.
                   Country country = _countryProvider.GetDefaultCountry(_locale.CountryCode, _locale.LanguageCode);
                   if (country != null)
                   {
                       selectedCountry = country;
                       ViewModel.SelectCountry(selectedCountry);
                       InitSplash(selectedCountry);
                       return;
                   }
               }
               // Reached when the user opened the selector, or when neither a stored nor a default
               // country was found.
               RunOnUiThread(() =>
               {
                   InitUiElements();
                   InitCountryRecyclerView();
               });
           });
        }

        /// <summary>
        /// Order matters: StartPhoneActivity is told to dispose, and the session gets the country
        /// before SplashActivity starts. refreshCache is true only for a user-initiated change.
        /// SetResult(Ok) reports success to a caller waiting for a result, and Finish plus a fade
        /// removes this screen.
        /// </summary>
        void InitSplash(Country selectedCountry)
        {
            _messageHub.PublishAsync(new DisposeActivityMessage(typeof(StartPhoneActivity)));
            _clientSession.Country = selectedCountry;
            // Selected is set on the same object that was passed in, so on the list path the view
            // model's row is flagged too.
            _clientSession.Country.Selected = true;
            var intent = new Intent(this, typeof(SplashActivity));
            intent.PutExtra("refreshCache", userInitiatedSelector);
            SetResult(Result.Ok);
            StartActivity(intent);
            Finish();
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
        }

        /// <summary>
        /// Export makes the method callable from Java by name, for example by test automation.
        /// Preserve stops the linker from removing it, since no C# code here calls it.
        /// </summary>
        [Preserve]
        [Export]
        public string AssignTestEnvironment(string apiRoute)
        {
            const string preferenceKey = "pref_baseapiurl";
            // Commit writes synchronously, so the read on the next line returns the stored route,
            // or null when the key is absent.
            GetSharedPreferences().Edit().PutString(preferenceKey, apiRoute).Commit();
            return GetSharedPreferences().GetString(preferenceKey, null);
        }

        [Preserve]
        [Export]
        public string AssignLocationPermissions()
        {
            const string preferenceKey = "pref_use_location";
            GetSharedPreferences().Edit().PutBoolean(preferenceKey, true).Commit();
            // bool.ToString gives "True", so a successful write returns the string "True".
            return GetSharedPreferences().GetBoolean(preferenceKey, false).ToString();
        }

        [Preserve]
        [Export]
        public string AssignCameraPermissions()
        {
            const string preferenceKey = "pref_use_camera";
            GetSharedPreferences().Edit().PutBoolean(preferenceKey, true).Commit();
            return GetSharedPreferences().GetBoolean(preferenceKey, false).ToString();
        }

        ISharedPreferences GetSharedPreferences()
        {
            // All three test helpers share the default preferences file of the application
            // context.
            return PreferenceManager.GetDefaultSharedPreferences(Application.Context);
        }

        [Preserve]
        [Export]
        public string GetVersionForTest()
        {
            var pInfo = PackageManager.GetPackageInfo(PackageName, 0);
            // Formats the package's version name followed by its version code in parentheses.
            return $"{pInfo.VersionName} ({pInfo.VersionCode})";
        }

        /// <summary>
        /// Only runs for a country with more than one language. The title and OK labels are literal
        /// text, not run through the translation provider.
        /// </summary>
        void BuildLanguageSelectAlertDialogue()
        {
            if (selectedCountry?.Languages?.Count > 1)
            {
                languageDialogBuilder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle);
                languageDialogBuilder.SetTitle("Select Language");

                languageDialogBuilder.SetPositiveButton("OK", (sender, e) => SelectLanguage_Click(sender, e));
                languageDialogBuilder.SetNegativeButton(Resource.String.cancel_button, CancelPrompt_Click);

                // The field is replaced with the view model's currently flagged row, which
                // SelectedLanguage reads next.
                selectedCountry = ViewModel.CountriesFlatListWithHeaders?.FirstOrDefault(x => x.Selected);

                // The checked row is SelectedLanguage's index. That call can set IsSelected on a
                // default language as a side effect.
                languageDialogBuilder.SetSingleChoiceItems(selectedCountry
                            .Languages.Select(l => l.LanguageTitle)
                            .ToArray(), SelectedLanguage(), HandleEventHandler);

                languageDialogBuilder.Show();
            }
        }

        /// <summary>
        /// Leaves the language flags untouched on a tap; SelectLanguage_Click reads the checked
        /// row from the dialog list and updates the flags on OK.
        /// </summary>
        void HandleEventHandler(object sender, DialogClickEventArgs e)
        {
        }

        /// <summary>
        /// Returns -1 when the country or its language list is null, and also when no language is
        /// flagged selected or default, because IndexOf(null) is -1.
        /// </summary>
        public int GetCurrentLanguageIndex(Country country)
        {
            return country?.Languages?.IndexOf(GetCurrentLanguage(country)) ?? -1;
        }

        Language GetCurrentLanguage(Country country)
        {
            var isSelectedLanguage = country?.Languages?.FirstOrDefault(l => l.IsSelected.Equals(true));

            return isSelectedLanguage ?? country?.Languages?.FirstOrDefault(l => l.IsDefault.Equals(true));
        }

        /// <summary>
        /// Makes sure at least one language is flagged before returning an index. Example: [English
        /// (default), French] with none selected marks English and returns 0; if French is already
        /// selected it returns 1. First() needs a non-empty list, which the dialog's count check
        /// guarantees.
        /// </summary>
        int SelectedLanguage()
        {
            if (!selectedCountry.Languages.Any(x => x.IsSelected))
            {
                var language = selectedCountry.Languages.FirstOrDefault(x => x.IsDefault) ?? selectedCountry.Languages.First();
                language.IsSelected = true;
            }

            var selectedLanguage = selectedCountry.Languages.FirstOrDefault(x => x.IsSelected);
            return selectedCountry.Languages.IndexOf(selectedLanguage);
        }

        /// <summary>
        /// ForcePortraitPhoneOnly keeps phones in portrait and lets tablets rotate freely, detected
        /// by "Tablet" in the idiom name. None and any unknown value allow every user orientation.
        /// </summary>
        ScreenOrientation GetAppOrientation()
        {
            var isTablet = DeviceInfo.Idiom.ToString();

            switch (_valueProvider.ForceSupportedOrientations)
            {
                case (AlmeTix.Shared.Enumerations.ForceOrientation.None):
                    return ScreenOrientation.FullUser;
                case (AlmeTix.Shared.Enumerations.ForceOrientation.ForcePortrait):
                    return ScreenOrientation.Portrait;
                case (AlmeTix.Shared.Enumerations.ForceOrientation.ForcePortraitPhoneOnly):
                    return isTablet.Contains("Tablet", StringComparison.OrdinalIgnoreCase)
                        ? ScreenOrientation.FullUser
                        : ScreenOrientation.Portrait;
                default:
                    return ScreenOrientation.FullUser;
            }
        }

        /// <summary>
        /// Only dismisses the dialog; no language or country flags are reset.
        /// </summary>
        void CancelPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            ((Dialog)sender).Dismiss();
        }

        /// <summary>
        /// When the user opened the selector, the session's current country row is flagged Selected
        /// again; First throws if no row has that code. No SetResult call is made, so a waiting
        /// caller receives Android's default cancelled result.
        /// </summary>
        void CancelSelection()
        {
            if (userInitiatedSelector)
            {
                ViewModel.CountriesFlatListWithHeaders.First(c => c.CountryCode == _clientSession.Country.CountryCode).Selected = true;
            }

            Finish();
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
        }

        /// <summary>
        /// Also called with a null sender for single-language countries; the cast gives null, the
        /// position stays 0 and the first language is marked. With a dialog checked on row 1 of
        /// [English, French], French is marked. This only records the language; the confirm button
        /// applies it.
        /// </summary>
        void SelectLanguage_Click(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            int selectedItemPosition = 0;
            AlertDialog d = (AlertDialog)sender;

            if (d != null)
            {
                if (d.ListView?.CheckedItemPosition > -1 && selectedCountry?.Languages?.Count() > 1)
                {
                    // All flags are cleared first, so only the language marked below stays
                    // selected on this path.
                    selectedCountry?.Languages?.ForEach(x => x.IsSelected = false);

                    if (selectedCountry.Languages.ElementAtOrDefault(d.ListView.CheckedItemPosition) != null)
                    {
                        selectedItemPosition = d.ListView.CheckedItemPosition;
                    }
                }
            }

            var language = selectedCountry?.Languages?.ElementAtOrDefault(selectedItemPosition);

            if (language != null)
            {
                language.IsSelected = true;
                isTrasitioning = true;
                _analytics.SendEventToFirebase("header", new Dictionary<object, object>
                {
                    { "country_language", selectedCountry?.Languages?.ElementAtOrDefault(selectedItemPosition)?.LanguageTitle },
                    { "country_select", selectedCountry?.Name },
                    { "site_country", selectedCountry?.Name },
                    { "site_language", selectedCountry?.Languages?.ElementAtOrDefault(selectedItemPosition)?.LanguageTitle }
                });
            }
        }

        /// <summary>
        /// Listener callback. It refreshes the field from the view model's flagged row, then either
        /// opens the language dialog or picks the sole language at once.
        /// </summary>
        public void CountrySelected()
        {
            selectedCountry = ViewModel.CountriesFlatListWithHeaders?.FirstOrDefault(x => x.Selected);

            _analytics.SendEventToFirebase("header", "country_select", selectedCountry?.Name);

            if (ViewModel.CountriesFlatListWithHeaders?.FirstOrDefault(x => x.Selected)?.Languages?.Count > 1)
            {
                BuildLanguageSelectAlertDialogue();
            }
            else
            {
                SelectLanguage_Click(null, null);
            }
        }

        /// <summary>
        /// Hardware back behaves like the on-screen back control.
        /// </summary>
        public override void OnBackPressed()
        {
            CancelSelection();
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.closeTextView)
            {
                // Setting the text to empty also raises TextChanged, so SortList runs as well as
                // the explicit update below.
                editTextView.Text = string.Empty;
                ViewModel.UpdateSearchList(editTextView.Text);

                clearTextView.Visibility = ViewStates.Gone;
                countrySelectorAdapter?.NotifyDataSetChanged();
            }
            else if (v.Id == Resource.Id.confirmButton)
            {
                // The confirm button's text is swapped for a white spinner while the background
                // task below runs.
                RunOnUiThread(() => rootConstraintLayout.ReplaceTextWithSpinner(confirmButton, NextLoadingSpinnerType.White, false, 0, null, 0, 0, false));

                Task.Run(async () =>
                {
                    Country selectedCountry = ViewModel.CountriesFlatListWithHeaders?.FirstOrDefault(c => c.Selected);
                    // True only when a session country already existed and the codes differ. On
                    // the first ever selection the session is null, so there is no sign-out;
                    // changing from one country code to another triggers HardSignOut(true).
                    var hasChanged = _clientSession.Country != null && selectedCountry?.CountryCode != _clientSession.Country?.CountryCode;

                    _clientSession.Country = selectedCountry;

                    ViewModel.SelectCountry(selectedCountry);
                    // "this." is needed because the local variable hides the field of the same
                    // name.
                    this.selectedCountry = selectedCountry;

                    if (hasChanged)
                    {
                        await _keychainService.HardSignOut(true);
                    }

                    var curentCountry = ViewModel.GetCurrentLanguageTitle(selectedCountry);

                    // Analytics is sent only when both the country name and its current language
                    // title are known.
                    if (selectedCountry?.Name != null && curentCountry != null)
                    {
                        _analytics.SendEventToFirebase("header", new Dictionary<object, object>
                        {
                            { "country_shop_now", selectedCountry.Name },
                            { "country_language", curentCountry },
                            { "site_country", selectedCountry?.Name },
                            { "site_language", curentCountry }
                        });
                    }

                    // Awaited so the client session's initialization finishes before
                    // SplashActivity starts.
                    await InitializeLaunchDarklyAsync();
                    InitSplash(selectedCountry);
                });
            }
            else if (v.Id == Resource.Id.back_btn_wrapper)
            {
                CancelSelection();
            }
        }

        async Task InitializeLaunchDarklyAsync()
        {
            await _clientSession.InitLaunchDarklyAsync();
        }
    }
}
