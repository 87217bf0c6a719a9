/*
 * Base class for activities that pair a layout with a view model of type T. At construction it
 * resolves shared services from Ioc.Default and builds the view model with Ioc.Default.Construct.
 * AttachBaseContext forces the locale to "ar" when the current country's selected language is
 * right-to-left and to "en" otherwise; ApplyOverrideConfiguration and OnConfigurationChanged
 * re-apply this on API 21–24 only. OnCreate logs the activity, turns off content capture, inflates
 * LayoutResource, awaits the view model's InitAsync and then checks Play Services. Messenger
 * subscriptions made through Subscribe go into LifeCycleDisposables, which OnPause clears, so they
 * end at every pause.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.ContentCaptures;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.App;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Object = Java.Lang.Object;

namespace Next.Droid.Activities
{
    public abstract class BaseActivity<T> : AppCompatActivity
        where T : BaseViewModel
    {
        public Configuration overrideConfiguration;
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        protected ILoggingProvider LoggingProvider { get; } = Ioc.Default.GetRequiredService<ILoggingProvider>();
        protected ITinyMessengerHub MessengerHub { get; } = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        protected IKeyValueStorageService KeyValueStorageService { get; } = Ioc.Default.GetRequiredService<IKeyValueStorageService>();
        protected CompositeDisposable LifeCycleDisposables { get; } = new CompositeDisposable();

        /// <summary>
        /// Built once per activity instance during field initialization, before AttachBaseContext
        /// or OnCreate run.
        /// </summary>
        protected T ViewModel { get; } = Ioc.Default.Construct<T>();

        /// <summary>
        /// Layout id that OnCreate passes to SetContentView.
        /// </summary>
        protected abstract int LayoutResource { get; }

        /// <summary>
        /// A static in a generic class exists once per closed type, so each BaseActivity&lt;X&gt;
        /// keeps its own value.
        /// </summary>
        public static bool CannotActivateTabbedExperiment { get; protected set; }

        protected override void AttachBaseContext(Context @base)
        {
            // Runs before the activity has resources, so every resource lookup afterwards uses
            // this locale.
            string localeToSet = GetLocaleForContentDirection();
            overrideConfiguration = @base.Resources.Configuration;

            overrideConfiguration.SetLocale(new Java.Util.Locale(localeToSet));

            Context context = @base.CreateConfigurationContext(overrideConfiguration);
            base.AttachBaseContext(context);
        }

        public override void
            ApplyOverrideConfiguration(Android.Content.Res.Configuration overrideConfiguration)
        {
            // Only API levels 21 to 24 get this override. This path reads only
            // ClientSession.Current, with no stored-country fallback, so with no session it picks
            // "en".
            if ((int) Android.OS.Build.VERSION.SdkInt >= 21 && (int) Android.OS.Build.VERSION.SdkInt <= 24)
            {
                var selectedLanguage = ClientSession.Current?.Country?.SelectedLanguage?.IsRightToLeft == true ? "ar" : "en";
                overrideConfiguration?.SetLocale(new Java.Util.Locale(selectedLanguage));
                // The layout direction follows the locale, so "ar" lays views out right-to-left.
                overrideConfiguration?.SetLayoutDirection(new Java.Util.Locale(selectedLanguage));
            }
            base.ApplyOverrideConfiguration(overrideConfiguration);
        }

        /// <summary>
        /// Because this is async void, control returns to Android at the first await that doesn't
        /// finish at once. Subclass code after base.OnCreate can then run before InitAsync
        /// completes, and the Play Services check waits for it.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A logging failure is swallowed so that it can't stop the activity from being
            // created.
            try
            {
                var type = this.GetType();
                LoggingProvider.TrackEvent("Activity.OnCreate", type.Name, null, "OnCreate", "", "");
            }
            catch
            {
            }

            var content1 = GetSystemService(Context.ContentCaptureService);
            // The type test skips this step when the service isn't returned as a
            // ContentCaptureManager.
            if (content1 is ContentCaptureManager content)
            {
                content.ContentCaptureEnabled = false;
            }

            SetContentView(LayoutResource);
            await ViewModel.InitAsync();
            IsPlayServicesAvailable();
        }

        /// <summary>
        /// Returns true only on Success. An error the user cannot resolve finishes the activity. A
        /// resolvable one only returns false, with nothing shown here. OnCreate ignores the result.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                if (!Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    Finish();
                }
                return false;
            }

            return true;
        }

        protected TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
        {
            var token = MessengerHub.Subscribe(deliveryAction);
            // Tracking the token lets OnPause dispose it, so the handler stops receiving messages
            // once the activity pauses.
            LifeCycleDisposables.Add(token);
            return token;
        }

        protected override void OnPause()
        {
            // Clear disposes every tracked token but leaves the collection usable, so Subscribe
            // can add new tokens after the activity resumes.
            LifeCycleDisposables.Clear();
            base.OnPause();
        }

        public void HideKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            if (CurrentFocus != null)
            {
                inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
            else
            {
                // With no focused view, the decor's root view supplies the window token instead.
                var view = Window.DecorView.RootView;
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// On API 21–24 the locale from GetLocaleForContentDirection is pushed back into the base
        /// context's resources, because a configuration change would otherwise bring back the
        /// system locale.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            if ((int) Android.OS.Build.VERSION.SdkInt >= 21 && (int) Android.OS.Build.VERSION.SdkInt <= 24)
            {
                string localeToSet = GetLocaleForContentDirection();

                overrideConfiguration = BaseContext.Resources.Configuration;

                overrideConfiguration.SetLocale(new Java.Util.Locale(localeToSet));

                // Copies the new orientation so the locale-adjusted configuration still matches
                // the device's rotation.
                overrideConfiguration.Orientation = newConfig.Orientation;
                BaseContext.Resources.UpdateConfiguration(overrideConfiguration, this.BaseContext.Resources.DisplayMetrics);
            }
            base.OnConfigurationChanged(newConfig);
        }

        private string GetLocaleForContentDirection()
        {
            // Prefers the live session's country and falls back to the stored preference. If both
            // are missing, or the language is null, the result is "en".
            var country = ClientSession.Current?.Country ?? AppSettingsProvider.PrefCountry;
            return country?.SelectedLanguage?.IsRightToLeft == true ? "ar" : "en";
        }
    }

}
