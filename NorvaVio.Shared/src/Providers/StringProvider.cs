/*
 * Supplies app-specific user-facing text by overriding the base string provider, passing each
 * literal through the translation provider before returning it. The constructor forwards the
 * translation provider, client session and country provider to the base class. Full-outage,
 * no-internet and update-required contingency screens each get their title, paragraph and footer
 * or button strings. Some of these are empty strings. The second outage and no-internet paragraphs
 * fill placeholders with the base class's contingency phone number and URL.
 */
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace NorvaVio.Shared.Providers
{
    public class StringProvider : AlmeTix.Shared.Providers.StringProvider
    {
        public StringProvider(
            ITranslationProvider translationProvider,
            IClientSession clientSession,
            ICountryProvider countryProvider,
            IEssentials essentials)
            : base(translationProvider,
                clientSession,
                countryProvider)
        {
        }

        public override string EvoucherRecipientEmailPlaceholderText => TranslationProvider.Translate("e.g. sample@fabrikam.example");

        public override string ShareText => TranslationProvider.Translate("I'm thinking of buying this from Fabrikam - ");

        public override string GetFullOutageContingencyTitle()
        {
            return TranslationProvider.Translate("App Temporarily Unavailable");
        }

        public override string GetFullOutageContingencyDescription()
        {
            return TranslationProvider.Translate("We apologise for the inconvenience, this service is currently down. Please visit our website to continue your shopping experience seamlessly.");
        }

        public override string GetFullOutageContingencyButtonText()
        {
            return TranslationProvider.Translate("Visit Website");
        }

        public override string GetFullOutageContingencyPara1()
        {
            return TranslationProvider.Translate("Well, this is awkward. We're experiencing some technical difficulties, but we'll have it fixed as soon as possible. Please try again shortly!");
        }

        public override string GetFullOutageContingencyPara2()
        {
            // The template is translated before formatting, so each translation must keep the {0}
            // phone and {1} URL placeholders; the inserted values themselves are not translated.
            return string.Format(TranslationProvider.Translate("If the problem continues, please contact our Customer Service Team on {0}, or visit our website: {1}"),
                GetContingencyPhoneNumber(), GetContingencyUrl());
        }

        public override string GetFullOutageContingencyFooter()
        {
            // The outage footer is an empty string rather than a translated text.
            return string.Empty;
        }

        public override string GetNoInternetContingencyTitle()
        {
            return TranslationProvider.Translate("Check your Internet Connection");
        }

        public override string GetNoInternetContingencyPara1()
        {
            return TranslationProvider.Translate("Oops! We've been unable to establish an internet connection. Please check your network settings and then re-launch the app.");
        }

        public override string GetNoInternetContingencyPara2()
        {
            // Uses the same translate-then-format pattern and the same phone number and URL as the
            // outage paragraph.
            return string.Format(TranslationProvider.Translate("No success? Let us help; just call our lovely Customer Services Team on {0}, or simply visit our website: {1}"),
                GetContingencyPhoneNumber(), GetContingencyUrl());
        }

        public override string GetNoInternetContingencyFooter()
        {
            return string.Empty;
        }

        public override string GetUpdateRequiredContingencyTitle()
        {
            // The update-required title is empty, while the outage and no-internet titles are
            // translated.
            return string.Empty;
        }

        public override string GetUpdateRequiredContingencyPara1()
        {
            return TranslationProvider.Translate("We’ve updated our app. Please download our latest version.");
        }

        public override string GetUpdateRequiredContingencyDownloadButtonText()
        {
            return TranslationProvider.Translate("Update");
        }

        /// <summary>
        /// The item number is appended after the '#' unencoded and untranslated. A null item number
        /// gives a URL ending in '#', since string concatenation treats null as empty.
        /// </summary>
        public override string GetBranchUrl(string itemNumber)
        {
            return @"https://www.fabrikam.example/item/#" + itemNumber;
        }
    }
}
