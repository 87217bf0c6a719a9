using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers.ProviderInterfaces;
using AlmeTix.Shared.Providers.Interfaces;
using IValueProvider = AlmeTix.Shared.Providers.Interfaces.IValueProvider;

namespace AlmeTix.Shared.Providers
{      
    /// <summary>
    /// Base texts for shared screens; every getter is virtual so platform subclasses can replace
    /// individual strings.
    /// </summary>
    public class StringProvider : IStringProvider
    {
        private readonly ITranslationProvider _translationProvider;
        private readonly IClientSession _clientSession;
        private readonly ICountryProvider _countryProvider;
        
        public StringProvider(
            ITranslationProvider translationProvider,
            IClientSession clientSession,
            ICountryProvider countryProvider)
        {
            _translationProvider = translationProvider;
            _clientSession = clientSession;
            _countryProvider = countryProvider;
        }

        protected ITranslationProvider TranslationProvider => _translationProvider;

        protected IClientSession ClientSession => _clientSession;

        protected ICountryProvider CountryProvider => _countryProvider;
        
        /// <summary>
        /// A null session country falls back to the country provider's default number; a country
        /// whose own text is null also falls back.
        /// </summary>
        public virtual string GetContingencyPhoneNumber() =>
            _clientSession.Country?.ContingencyPhoneNumberText ?? _countryProvider.DefaultContingencyPhoneNumber;
        
        public virtual string GetContingencyUrl() =>
            _clientSession.Country?.ContingencyUrlText ?? _countryProvider.DefaultContingencyUrl;
        
        /// <summary>
        /// ContentConfig is dereferenced without a null check, so the session must have content
        /// config loaded before this is called.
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

        public virtual string GetQuckFiltersTitle() =>
            TranslationProvider.Translate("Quick Filters");

        /// <summary>
        /// Empty rather than null, so callers can bind it directly; platform subclasses override
        /// where a title is wanted.
        /// </summary>
        public virtual string GetFullOutageContingencyTitle() => string.Empty;

        public virtual string GetFullOutageContingencyPara1() =>
            _translationProvider.Translate("Well, this is awkward. We're experiencing some technical difficulties, but we'll have it fixed as soon as possible. Please try again shortly!");

        /// <summary>
        /// The URL and phone number are joined into the text before translation, so the lookup key
        /// changes with the country values.
        /// </summary>
        public virtual string GetFullOutageContingencyPara2() =>
            _translationProvider.Translate("If the problem continues, you can continue shopping at " + GetContingencyUrl() + ", or chat to our lovely Customer Services Team on " + GetContingencyPhoneNumber());

        public virtual string GetFullOutageContingencyFooter() =>
            _translationProvider.Translate("*For call charges contact your service provider.");

        public virtual string GetNoInternetContingencyTitle() => string.Empty;

        public virtual string GetNoInternetContingencyPara1() =>
            _translationProvider.Translate("Oops! We've been unable to establish an internet connection. Please check your network settings and then re-launch the app.");

        /// <summary>
        /// The phone number and URL are concatenated before Translate is called, so the translation
        /// key includes country-specific values.
        /// </summary>
        public virtual string GetNoInternetContingencyPara2() =>
            _translationProvider.Translate("No success? Let us help; just call our lovely Customer Services Team on " + GetContingencyPhoneNumber() + ", or simply visit our mobile website: " + GetContingencyUrl());

        public virtual string GetNoInternetContingencyFooter() => string.Empty;

        public virtual string GetUpdateRequiredContingencyParagraph1() => string.Empty;

        public virtual string GetUpdateRequiredContingencyParagraph2() => string.Empty;

        public virtual string GetUpdateRequiredContingencyDownloadButtonText() => string.Empty;
        
        public virtual string GetAccountPortalJSInterfaceName() => string.Empty;

        public virtual string GetFirebaseAnalyticsBridgeName() => "firebase";
    }
}
