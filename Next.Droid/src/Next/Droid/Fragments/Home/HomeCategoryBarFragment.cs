/*
 * Builds the homepage bar with My Account, country selector and store locator shortcuts. Each
 * shortcut is made of an icon, a label and a background image that takes the taps. OnViewCreated
 * runs a fixed sequence: services are resolved and views looked up first, because every later step
 * uses them. Then labels, icons and visibility are set, click handlers are attached and
 * accessibility descriptions are translated. The country group shows only for international app
 * configs and the store locator group only when that feature is on. Taps publish messenger
 * messages for other code to handle.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Views;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Home
{
    public class HomeCategoryBarFragment : BaseTPFragment<HomeCategoryBarViewModel>
    {
        ImageView myAccountImageView;
        ImageView countryFlagImageView;
        ImageView storeLocatorImageView;
        ImageView myAccountBackgroundImageView;
        ImageView countryBackgroundImageView;
        ImageView storeLocatorBackgroundImageView;
        TextView countryTextView;
        TextView storeLocatorTextView;
        TextView myAccountTextView;
        IClientSession clientSession;
        ITinyMessengerHub messenger;
        IAnalyticsService analytics;
        ITranslationProvider translationProvider;
        IFeatureService featureService;
        private ILoggingProvider _loggingProvider;
        private ITypefaceProvider _typefaceProvider;

        protected override int LayoutResource => Resource.Layout.home_category_bar;

        /// <summary>
        /// Later steps overwrite earlier ones. AttachClickEvents resets the labels and the
        /// visibility of both groups after SetTextViewTitles and the two Handle methods have run,
        /// so its values are the ones left on screen.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            ResolveServices();
            FindViewsForIds(view);
            SetTextViewTitles();
            SetImageViewBitmaps();
            HandleInternationState();
            HandleStoreLocatorFeatureState();
            AttachClickEvents();
            TranslateContentDescriptions();
        }

        void SetImageViewBitmaps()
        {
            // The My Account icon is a fixed drawable; only the country icon is loaded from a URL.
            myAccountImageView?.SetImageResource(Resource.Drawable.my_account_backing);
        }

        void HandleInternationState()
        {
            // A missing session or config counts as not international, which hides the country
            // group.
            var internationalIsActive = clientSession?.AppConfig?.IsInternational ?? false;
            var viewState = internationalIsActive ? ViewStates.Visible : ViewStates.Gone;
            var flagImageUrl = clientSession?.Country?.FlagImgUrl ?? string.Empty;

            // When international, the label shows the country name in place of the view model
            // title set by SetTextViewTitles.
            countryTextView.Text = internationalIsActive ? clientSession?.Country?.Name : string.Empty;
            ToggleCountryGroup(viewState);

            // The flag is fetched only when there is a URL and the group is shown. Glide loads it
            // into the image view asynchronously.
            if (!string.IsNullOrEmpty(flagImageUrl) && internationalIsActive)
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(flagImageUrl).Into(countryFlagImageView);
            }
        }

        void HandleStoreLocatorFeatureState()
        {
            // The icon is set only when the feature is on; otherwise the whole group is hidden and
            // the icon is left unset.
            var viewState = featureService.IsFeatureActive("StoreLocator") ? ViewStates.Visible : ViewStates.Gone;

            if (featureService.IsFeatureActive("StoreLocator"))
            {
                storeLocatorImageView?.SetImageResource(Resource.Drawable.store_locator_backing);
            }

            ToggleStoreLocatorGroup(viewState);
        }

        void SetTextViewTitles()
        {
            countryTextView.Text = ViewModel?.CountrySelectorTitle ?? string.Empty;
            storeLocatorTextView.Text = ViewModel?.StoreLocatorTitle ?? string.Empty;
            myAccountTextView.Text = ViewModel?.MyAccountTitle ?? string.Empty;

            // All three labels use the same medium typeface with normal style.
            countryTextView.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            storeLocatorTextView.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            myAccountTextView.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
        }

        /// <summary>
        /// Must run before the other setup steps, because they read these fields.
        /// </summary>
        void ResolveServices()
        {
            clientSession = Ioc.Default.GetRequiredService<IClientSession>();
            messenger = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
            analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
            translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
            featureService = Ioc.Default.GetRequiredService<IFeatureService>();
            _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
            _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        }

        void FindViewsForIds(View view)
        {
            myAccountImageView = view.FindViewById<ImageView>(Resource.Id.homecatbarfragment_my_account_image_view);
            countryFlagImageView = view.FindViewById<ImageView>(Resource.Id.homecatbarfragment_country_image_view);
            storeLocatorImageView = view.FindViewById<ImageView>(Resource.Id.homecatbarfragment_store_locator_image_view);
            myAccountBackgroundImageView = view.FindViewById<ImageView>(Resource.Id.homecatbarfragment_my_account_background_image_view);
            countryBackgroundImageView = view.FindViewById<ImageView>(Resource.Id.homecatbarfragment_country_background_image_view);
            storeLocatorBackgroundImageView = view.FindViewById<ImageView>(Resource.Id.homecatbarfragment_store_locator_background_image_view);
            storeLocatorTextView = view.FindViewById<TextView>(Resource.Id.homecatbarfragment_store_locator_text_view);
            countryTextView = view.FindViewById<TextView>(Resource.Id.homecatbarfragment_country_text_view);
            myAccountTextView = view.FindViewById<TextView>(Resource.Id.homecatbarfragment_my_account_text_view);
            myAccountTextView = view.FindViewById<TextView>(Resource.Id.homecatbarfragment_my_account_text_view);
            countryTextView = view.FindViewById<TextView>(Resource.Id.homecatbarfragment_country_text_view);
        }

        /// <summary>
        /// Besides wiring taps, this reapplies the labels and visibility. In the non-international
        /// case the country label goes back to the view model title while the group stays hidden.
        /// Store locator visibility here follows clientSession.FeatureIncluded rather than
        /// featureService, and because this step runs last it decides what is shown.
        /// </summary>
        void AttachClickEvents()
        {
            countryTextView.Text = ViewModel.CountrySelectorTitle;
            storeLocatorTextView.Text = ViewModel.StoreLocatorTitle;
            myAccountTextView.Text = ViewModel.MyAccountTitle;

            if (clientSession.AppConfig?.IsInternational ?? false)
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(clientSession.Country?.FlagImgUrl).Into(countryFlagImageView);
                countryTextView.Text = clientSession.Country?.Name;
                ToggleCountryGroup(ViewStates.Visible);
            }
            else
            {
                ToggleCountryGroup(ViewStates.Gone);
            }

            if (clientSession.FeatureIncluded("StoreLocator"))
            {
                storeLocatorImageView?.SetImageResource(Resource.Drawable.store_locator_backing);
                ToggleStoreLocatorGroup(ViewStates.Visible);
            }
            else
            {
                ToggleStoreLocatorGroup(ViewStates.Gone);
            }

            // Handlers go on the background images, so hiding a group also removes its tap target.
            myAccountBackgroundImageView.Click += MyAccount_Clicked;
            countryBackgroundImageView.Click += Country_Clicked;
            storeLocatorBackgroundImageView.Click += StoreLocator_Clicked;
        }

        void TranslateContentDescriptions()
        {
            // The descriptions go on the background images because those are the tappable views.
            myAccountBackgroundImageView.ContentDescription = translationProvider.Translate("My account");
            countryBackgroundImageView.ContentDescription = translationProvider.Translate("Country selector");
            storeLocatorBackgroundImageView.ContentDescription = translationProvider.Translate("Store locator");
        }

        /// <summary>
        /// Publishes without awaiting; whatever subscribes to these messages does the work.
        /// </summary>
        void MyAccount_Clicked(object sender, EventArgs e) => messenger.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Open));
        void Country_Clicked(object sender, EventArgs e) => messenger.PublishAsync(new SelectedCountryInfoMessage());
        void StoreLocator_Clicked(object sender, EventArgs e)
        {
            // The timer starts before the message is published, so the measured span includes
            // handling the request.
            _loggingProvider.StartTimerAction("Timer.Settings.HomepageToStoreLocator.FullyLoaded");
            messenger.PublishAsync(new StoreLocatorMessage(null));
        }

        /// <summary>
        /// The label, flag and background change together, so the group is never partly visible.
        /// </summary>
        void ToggleCountryGroup(ViewStates viewState)
        {
            countryTextView.Visibility = viewState;
            countryFlagImageView.Visibility = viewState;
            countryBackgroundImageView.Visibility = viewState;
        }

        /// <summary>
        /// Hiding the background image here also takes away the store locator tap target.
        /// </summary>
        void ToggleStoreLocatorGroup(ViewStates viewState)
        {
            storeLocatorTextView.Visibility = viewState;
            storeLocatorImageView.Visibility = viewState;
            storeLocatorBackgroundImageView.Visibility = viewState;
        }
    }
}
