/*
 * Supplies the user-facing text used across the app, most of it by passing a fixed English phrase
 * to the translation provider and returning the result. The contingency screens draw on the client
 * session: its country gives the phone number and web address, falling back to the country
 * provider's defaults, and its content config gives the update redirect. Every member is virtual,
 * and several return null or an empty string here, so a derived provider decides those. Some
 * members delegate to another member, so overriding the target changes both. Nothing is cached, so
 * each call or property read translates again.
 */
using System;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;
using IValueProvider = AlmeTix.Shared.Providers.Interfaces.IValueProvider;

namespace AlmeTix.Shared.Providers
{      
    public class StringProvider : IStringProvider
    {
        /// <summary>
        /// The three collaborators are set once in the constructor and never reassigned; members
        /// below reach them either through these fields or through the protected properties, which
        /// return the same objects.
        /// </summary>
        private readonly ITranslationProvider _translationProvider;
        private readonly IClientSession _clientSession;
        private readonly ICountryProvider _countryProvider;
        
        /// <summary>
        /// The arguments are stored as given, so a null one only surfaces later as a
        /// NullReferenceException in whichever member uses it.
        /// </summary>
        public StringProvider(
            ITranslationProvider translationProvider,
            IClientSession clientSession,
            ICountryProvider countryProvider)
        {
            _translationProvider = translationProvider;
            _clientSession = clientSession;
            _countryProvider = countryProvider;
        }

        /// <summary>
        /// These protected accessors let a derived provider use the same translation provider,
        /// session and country provider without holding its own copies.
        /// </summary>
        protected ITranslationProvider TranslationProvider => _translationProvider;

        protected IClientSession ClientSession => _clientSession;

        protected ICountryProvider CountryProvider => _countryProvider;
        
        /// <summary>
        /// The null-conditional and ?? together fall back to the default in two cases: the session
        /// has no country, or the country's phone text is null. An empty string is not null, so it
        /// is returned as is.
        /// </summary>
        public virtual string GetContingencyPhoneNumber() =>
            _clientSession.Country?.ContingencyPhoneNumberText ?? _countryProvider.DefaultContingencyPhoneNumber;
        
        /// <summary>
        /// Uses the same two-case fallback as the phone number, here for the contingency web
        /// address.
        /// </summary>
        public virtual string GetContingencyUrl() =>
            _clientSession.Country?.ContingencyUrlText ?? _countryProvider.DefaultContingencyUrl;
        
        /// <summary>
        /// There is no fallback here, because ContentConfig is read directly and must be set on the
        /// session before this is called. Otherwise a NullReferenceException is thrown.
        /// </summary>
        public virtual string GetContingencyUpdateUrl() => 
            _clientSession.ContentConfig.ContingencyRedirect;

        public virtual string GetAZBrandsTitle() =>
            _translationProvider.Translate("A-Z of Brands");

        public virtual string GetIntelRecsTitle() =>
            TranslationProvider.Translate("You May Also Like");

        public virtual string GetStyleWithTitle() =>
            TranslationProvider.Translate("Style With");

        // As this depends on the platform implementation; we are leaving it set to null here.
        public virtual string GetSizingTableTitle() => 
            null;

        /// <summary>
        /// QuickFiltersTitle returns this method's result, so overriding it changes both.
        /// </summary>
        public virtual string GetQuckFiltersTitle() =>
            TranslationProvider.Translate("Quick Filters");

        /// <summary>
        /// The base returns an empty string rather than null, so a caller gets no title unless a
        /// derived provider overrides this.
        /// </summary>
        public virtual string GetFullOutageContingencyTitle() => string.Empty;

        public virtual string GetFullOutageContingencyPara1() =>
            _translationProvider.Translate("Well, this is awkward. We're experiencing some technical difficulties, but we'll have it fixed as soon as possible. Please try again shortly!");

        /// <summary>
        /// The web address and phone number are joined into the phrase before Translate runs, so
        /// the string handed to the translation provider already contains them. Both come from the
        /// virtual methods above, so their fallbacks and any overrides flow into this text.
        /// </summary>
        public virtual string GetFullOutageContingencyPara2() =>
            _translationProvider.Translate("If the problem continues, you can continue shopping at " + GetContingencyUrl() + ", or chat to our lovely Customer Services Team on " + GetContingencyPhoneNumber());

        /// <summary>
        /// This is the same phrase as StoreLocatorCallChargeLabel, so both resolve to one
        /// translation.
        /// </summary>
        public virtual string GetFullOutageContingencyFooter() =>
            _translationProvider.Translate("*For call charges contact your service provider.");

        public virtual string GetNoInternetContingencyTitle() => string.Empty;

        public virtual string GetNoInternetContingencyPara1() =>
            _translationProvider.Translate("Oops! We've been unable to establish an internet connection. Please check your network settings and then re-launch the app.");

        /// <summary>
        /// This is built like the second outage paragraph, but the phone number comes first and the
        /// web address second, again joined before translation.
        /// </summary>
        public virtual string GetNoInternetContingencyPara2() =>
            _translationProvider.Translate("No success? Let us help; just call our lovely Customer Services Team on " + GetContingencyPhoneNumber() + ", or simply visit our mobile website: " + GetContingencyUrl());

        public virtual string GetNoInternetContingencyFooter() => string.Empty;

        /// <summary>
        /// The update-required texts are all empty in the base and have to be supplied by a derived
        /// provider.
        /// </summary>
        public virtual string GetUpdateRequiredContingencyPara1() => string.Empty;

        public virtual string GetUpdateRequiredContingencyParagraph2() => string.Empty;

        public virtual string GetUpdateRequiredContingencyDownloadButtonText() => string.Empty;
        
        public virtual string GetAccountPortalJSInterfaceName() => string.Empty;

        /// <summary>
        /// This value is returned as is and is not passed through Translate.
        /// </summary>
        public virtual string GetFirebaseAnalyticsBridgeName() => "firebase";

        /// <summary>
        /// This reuses the first outage paragraph, so overriding GetFullOutageContingencyPara1 also
        /// changes this description.
        /// </summary>
        public virtual string GetFullOutageContingencyDescription() => GetFullOutageContingencyPara1();

        public virtual string GetFullOutageContingencyButtonText() => string.Empty;

        public virtual string GetUpdateRequiredContingencyTitle() => string.Empty;

        /// <summary>
        /// The template is translated first and formatted afterwards, so a translation must keep
        /// the {0} slot. With version string 3.1, the English result is "Rate This App (v3.1)".
        /// </summary>
        public virtual string GetRateThisAppWithVersionText() =>
            string.Format(_translationProvider.Translate("Rate This App (v{0})"), AppInfo.VersionString);

        /// <summary>
        /// The web address of an item is the brand's; platform subclasses supply it.
        /// </summary>
        public virtual string GetBranchUrl(string itemNumber) => string.Empty;

        public virtual string AddToBag => TranslationProvider.Translate("ADD TO BAG");

        /// <summary>
        /// This value is taken from Xamarin.Essentials AppInfo, not from the translation provider.
        /// </summary>
        public virtual string AppName => AppInfo.Name;

        public virtual string CameraPermissionText => TranslationProvider.Translate("We need access to your camera to scan barcodes and search by photo.");

        public virtual string CookieMessage => TranslationProvider.Translate("We use cookies to give you the best experience. By continuing to browse you agree to our use of cookies.");

        /// <summary>
        /// The year is read from DateTime.Now on every access and inserted after translation, so
        /// the translated template must keep {0}.
        /// </summary>
        public virtual string CopyrightText => string.Format(TranslationProvider.Translate("© {0} All rights reserved."), DateTime.Now.Year);

        public virtual string CountdownTimersCountdownText => TranslationProvider.Translate("Countdown");

        public virtual string CountDownTimersDescriptionText => TranslationProvider.Translate("Hurry, these offers end soon!");

        public virtual string CountDownTimersTermsAndConditionsText => TranslationProvider.Translate("Terms and conditions apply.");

        public virtual string CountDownTimersTermsAndConditionsText1 => TranslationProvider.Translate("Offers are subject to availability.");

        /// <summary>
        /// This is the same phrase as CountDownTimersTermsAndConditionsText, so both resolve to one
        /// translation.
        /// </summary>
        public virtual string CountDownTimersTermsAndConditionsText2 => TranslationProvider.Translate("Terms and conditions apply.");

        /// <summary>
        /// This is a format template for the caller: {0}, {1} and {2} take hours, minutes and
        /// seconds padded to two digits. For example, 5, 7 and 9 give "05h 07m 09s remaining".
        /// </summary>
        public virtual string CountDownTimersTimeRemainingString => TranslationProvider.Translate("{0:00}h {1:00}m {2:00}s remaining");

        public virtual string EvoucherDescriptionReadMoreText => TranslationProvider.Translate("Read More");

        public virtual string EvoucherDescriptionShowLessText => TranslationProvider.Translate("Show Less");

        public virtual string EvoucherExternalRedirectMessage => TranslationProvider.Translate("You will now be taken to our website to complete your eVoucher purchase.");

        public virtual string EvoucherExternalRedirectTitle => TranslationProvider.Translate("eVouchers");

        public virtual string EvoucherItemSecondaryTitle => TranslationProvider.Translate("Send by email");

        public virtual string EvoucherItemTitleOverride => TranslationProvider.Translate("eVoucher");

        public virtual string EvoucherPriceRangeText => TranslationProvider.Translate("Choose a value");

        public virtual string EvoucherRecipientEmailPlaceholderText => TranslationProvider.Translate("Recipient's email address");

        public virtual string FaceIDText => TranslationProvider.Translate("Face ID");

        public virtual string FavouritesAlertBoxTitle => TranslationProvider.Translate("Favourites");

        public virtual string FavouritesContinueAsGuestTitle => TranslationProvider.Translate("Continue as Guest");

        public virtual string FavouritesContinueShoppingTitle => TranslationProvider.Translate("Continue Shopping");

        /// <summary>
        /// This is a template only, and the caller fills {0}; for example, 3 gives "3 Items".
        /// </summary>
        public virtual string FavouritesCountText => TranslationProvider.Translate("{0} Items");

        public virtual string FavouritesErrorAlertTitle => TranslationProvider.Translate("Something went wrong");

        public virtual string FavouritesErrorAlertDescription => TranslationProvider.Translate("We couldn't update your favourites. Please try again.");

        /// <summary>
        /// This is the same phrase as FavouritesFullAlertTitle, so both share one translation.
        /// </summary>
        public virtual string FavouritesExceededTitle => TranslationProvider.Translate("Favourites Full");

        public virtual string FavouritesExceededMessage => TranslationProvider.Translate("You have reached the maximum number of favourites. Please remove some items to add more.");

        /// <summary>
        /// This is a template, and {0} is the limit the caller supplies.
        /// </summary>
        public virtual string FavouritesExceededMessageWithInput => TranslationProvider.Translate("You can save up to {0} favourites. Please remove some items to add more.");

        public virtual string FavouritesFullAlertTitle => TranslationProvider.Translate("Favourites Full");

        public virtual string FavouritesFullAlertButtonTitle => TranslationProvider.Translate("View Favourites");

        public virtual string FavouritesFullAlertDescription => TranslationProvider.Translate("Your favourites list is full. Please remove some items to add more.");

        public virtual string FavouritesImageHasFavouritesDescription => TranslationProvider.Translate("You have favourites");

        public virtual string FavouritesImageHasNoFavouritesDescription => TranslationProvider.Translate("You have no favourites");

        public virtual string FavouritesNoItemsMessage => TranslationProvider.Translate("You have no favourites yet. Tap the heart on any item to save it here.");

        public virtual string FavouritesOffMessage => TranslationProvider.Translate("Favourites are currently unavailable.");

        /// <summary>
        /// The singular and plural forms are separate templates; the caller picks one by count and
        /// fills {0} itself.
        /// </summary>
        public virtual string FavouritesRemovedItemMessageWithInput => TranslationProvider.Translate("{0} item has been removed from your favourites as it is no longer available.");

        public virtual string FavouritesRemovedItemsMessageWithInput => TranslationProvider.Translate("{0} items have been removed from your favourites as they are no longer available.");

        public virtual string FavouritesSaveAlertButtonTitle => TranslationProvider.Translate("Sign In");

        public virtual string FavouritesSaveAlertTitle => TranslationProvider.Translate("Sign in to save your favourites");

        public virtual string FavouritesSaveTitle => TranslationProvider.Translate("Save your favourites");

        public virtual string FavouritesSignInButtonTitle => TranslationProvider.Translate("Sign In / Register");

        public virtual string FavouritesTitle => TranslationProvider.Translate("Favourites");

        public virtual string GiftCardExternalRedirectMessage => TranslationProvider.Translate("You will now be taken to our website to complete your gift card purchase.");

        public virtual string GiftCardExternalRedirectTitle => TranslationProvider.Translate("Gift Cards");

        public virtual string IngredientsAndSafeUseLink => TranslationProvider.Translate("Ingredients and Safe Use");

        /// <summary>
        /// Both recommendation headers delegate to GetIntelRecsTitle, so one override of that
        /// method changes both unless a header is overridden itself.
        /// </summary>
        public virtual string IntelRecsHeaderTextForPdp => GetIntelRecsTitle();

        public virtual string IntelRecsHeaderTextForShoppingBag => GetIntelRecsTitle();

        public virtual string IntelRecsSearchAllButtonText => TranslationProvider.Translate("See All");

        public virtual string KeepMeInTheLoopBannerText => TranslationProvider.Translate("Turn on notifications to hear about new arrivals, offers and more.");

        public virtual string KeepMeInTheLoopBannerTitle => TranslationProvider.Translate("Keep me in the loop");

        public virtual string KeepMeInTheLoopSummaryEnableText => TranslationProvider.Translate("Enable Notifications");

        public virtual string KeepMeInTheLoopSummaryNotNowText => TranslationProvider.Translate("Not Now");

        public virtual string KeepMeLoggedInText => TranslationProvider.Translate("Keep me signed in");

        public virtual string PdpAdditionalInfoTitleText => TranslationProvider.Translate("Additional Information");

        public virtual string PdpChooseSizeSelectionText => TranslationProvider.Translate("Choose Size");

        public virtual string PdpChooseValueSelectionText => TranslationProvider.Translate("Choose Value");

        public virtual string PdpColorSelectionText => TranslationProvider.Translate("Colour");

        /// <summary>
        /// This is a template, and {0} is a count the caller supplies.
        /// </summary>
        public virtual string PdpEvoucherCharactersRemainingText => TranslationProvider.Translate("{0} characters remaining");

        public virtual string PdpFitSelectionText => TranslationProvider.Translate("Fit");

        public virtual string PdpSizeSelectionText => TranslationProvider.Translate("Size");

        public virtual string PdpValueSelectionText => TranslationProvider.Translate("Value");

        public virtual string PlpSuitPriceTitle => TranslationProvider.Translate("Suit");

        public virtual string PlpSuitJacketPriceTitle => TranslationProvider.Translate("Jacket");

        public virtual string PlpSuitTrousersPriceTitle => TranslationProvider.Translate("Trousers");

        public virtual string PromoCodePromptText => TranslationProvider.Translate("Enter promo code");

        public virtual string QuickFiltersTitle => GetQuckFiltersTitle();

        public virtual string RegisterText => TranslationProvider.Translate("Register");

        public virtual string SavedForLaterTitleText => TranslationProvider.Translate("Saved for Later");

        public virtual string SaveForLaterBrandedMarkdownText => TranslationProvider.Translate("Offer");

        public virtual string SearchBarHint => TranslationProvider.Translate("Search product or brand");

        /// <summary>
        /// This is a template, and {0} is filled by the caller.
        /// </summary>
        public virtual string SearchBarInterpolatedHint => TranslationProvider.Translate("Search {0}");

        /// <summary>
        /// The text ends with a dash and a space, so anything the caller appends follows straight
        /// on.
        /// </summary>
        public virtual string ShareText => TranslationProvider.Translate("I'm thinking of buying this - ");

        public virtual string SizingGuideText => TranslationProvider.Translate("Size Guide");

        public virtual string SignInText => TranslationProvider.Translate("Sign In");

        public virtual string StoreLocatorCallChargeLabel => TranslationProvider.Translate("*For call charges contact your service provider.");

        public virtual string StoreLocatorFooter => TranslationProvider.Translate("Opening times may vary on bank holidays.");

        public virtual string StoreLocatorOpeningTimesTitle => TranslationProvider.Translate("Opening Times");

        public virtual string StoreLocatorPhoneNumberLabel => TranslationProvider.Translate("Phone");

        /// <summary>
        /// This delegates to GetStyleWithTitle, so overriding that method also changes this header.
        /// </summary>
        public virtual string StyleWithHeaderText => GetStyleWithTitle();

        public virtual string SubscribeButton => TranslationProvider.Translate("Subscribe");

        public virtual string SubscribeEmail => TranslationProvider.Translate("Email address");

        public virtual string SubscribeError => TranslationProvider.Translate("Please enter a valid email address.");

        public virtual string SubscribeHasNotSubscribed => TranslationProvider.Translate("Sign up to hear about new arrivals, offers and more.");

        public virtual string SubscribeHasSubscribed => TranslationProvider.Translate("Thank you, you are now subscribed.");

        public virtual string SubscribeHint => TranslationProvider.Translate("Enter your email address");

        public virtual string SubscribeTerms => TranslationProvider.Translate("You can unsubscribe at any time.");

        public virtual string SubscribeTitleHasNotSubscribed => TranslationProvider.Translate("Subscribe to our emails");

        public virtual string SubscribeTitleHasSubscribed => TranslationProvider.Translate("You're subscribed");

        public virtual string TabbedFiltersTitle => TranslationProvider.Translate("Filter");

        public virtual string TouchIDText => TranslationProvider.Translate("Touch ID");

        public virtual string ViewResults => TranslationProvider.Translate("View Results");

        /// <summary>
        /// This is a template: with 42 in {0} the English text is "View 42 Results", whereas
        /// ViewResults carries no count.
        /// </summary>
        public virtual string ViewTotalResults => TranslationProvider.Translate("View {0} Results");

        public virtual string VisualSearchCameraAccessDeniedPromptTitle => TranslationProvider.Translate("Camera Access");

        public virtual string VisualSearchCameraAccessDeniedPromptText => TranslationProvider.Translate("To search by photo, allow camera access in your Settings.");

        public virtual string VisualSearchPhotosAccessDeniedPromptTitle => TranslationProvider.Translate("Photos Access");

        public virtual string VisualSearchPhotosAccessDeniedPromptText => TranslationProvider.Translate("To search by photo, allow photos access in your Settings.");
    }
}
