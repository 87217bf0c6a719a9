/*
 * Builds the list of countries the app offers by extending the inherited country list with five
 * English-language markets and then applying shared settings to every entry. Each added country
 * carries one Language object held in a readonly field, which bundles its CMS address, cookie
 * policy image and push-notification onboarding content, with image paths built from CDN
 * constants. GetSupportedCountries calls the base implementation first, appends the new countries,
 * then walks the whole list and assigns the API address, the store links and a social media list
 * from DefaultLinkSet. The Language and SocialMediaLink instances live as long as the provider and
 * are reused on every call, so a change made to one of them through a returned country shows up in
 * later results.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Models.SocialMedia;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace NorvaVio.Shared.Providers
{
    public partial class CountryProvider : BaseCountryProvider, ICountryProvider
    {
        /// <summary>
        /// Android store link copied onto every country in GetSupportedCountries, including the
        /// countries supplied by the base class. Changing it here changes it for all markets at
        /// once.
        /// </summary>
        private readonly string _defaultBranchAttributeAndroidUrl =
            "https://play.google.com/store/apps/details?id=com.example.brightline&hl=en_US";

        /// <summary>
        /// Desktop link, applied in the same loop as the Android and iPhone links. All three are
        /// assigned to every country together, so one platform cannot differ per market unless that
        /// loop changes.
        /// </summary>
        private readonly string _defaultBranchAttributeDesktopUrl = "http://www.brightline.example";
        private readonly string _defaultBranchAttributeiPhoneUrl = "https://apps.apple.com/gb/app/brightline-shop/id000000000";

        /// <summary>
        /// Assigned as BaseUrl to each country in the list, replacing any value the base class set.
        /// Every market returned by this provider therefore points at this one API address.
        /// </summary>
        private const string NextBaseApiUrl = "https://api.ralvera.com/api";

        private const string RalveRaBaseUrl = "https://www.ralvera.com";

        /// <summary>
        /// Prefix for onboarding banner and icon images. It has no trailing slash because each use
        /// adds one: the Ireland banner becomes this prefix, a slash, then
        /// onboarding_banner_ie_en.png. A trailing slash here would put a doubled separator into
        /// every path built from it.
        /// </summary>
        private const string OnboardingCdnBaseUrl = "https://cdn.brightline.example/apps/onboarding/brightline";

        /// <summary>
        /// Cookie policy images. Many markets have two, an English image and a local-language one.
        /// Each Language definition below picks one as its CookiePolicyImageUrl, and nothing here
        /// switches between the pair at runtime.
        /// </summary>
        private const string OneTrustEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-English.png";
        private const string OneTrustIrelandEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Ireland-English.png";
        private const string OneTrustAustraliaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Australia-English.png";
        private const string OneTrustMaltaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Malta-English.png";
        private const string OneTrustUaeEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-UAE-English.png";
        private const string OneTrustUae = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-UAE.png";
        private const string OneTrustUsaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-USA-English.png";
        private const string OneTrustGermanEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Germany-English.png";
        private const string OneTrustGerman = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Germany.png";
        private const string OneTrustRussiaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Russian-English.png";
        private const string OneTrustRussia = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Russian.png";
        private const string OneTrustChineseEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Chinese-HK-English.png";
        private const string OneTrustChinese = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Chinese-HK.png";
        private const string OneTrustJapanEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Japanese-English.png";
        private const string OneTrustJapan = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Japanese.png";
        private const string OneTrustIsraelEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Israel-English.png";
        private const string OneTrustIsrael = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Israel-English.png";
        private const string OneTrustArabicEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Arabic-English.png";
        private const string OneTrustArabic = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Arabic-English.png";
        private const string OneTrustKazakhstanEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Kazakhstan-English.png";
        private const string OneTrustKazakhstan = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Kazakhstan.png";
        private const string OneTrustKuwaitEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Kuwait-English.png";
        private const string OneTrustKuwait = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Kuwait.png";
        private const string OneTrustBelgiumEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Belgium-English.png";
        private const string OneTrustBelgium = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Belgium.png";
        private const string OneTrustNederlandsEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Nederlands-English.png";
        private const string OneTrustNederlands = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Nederlands.png";
        private const string OneTrustPolandEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Poland-English.png";
        private const string OneTrustPoland = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Poland.png";
        private const string OneTrustQatarEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Qatar-English.png";
        private const string OneTrustQatar = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Qatar.png";
        private const string OneTrustOmanEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Oman-English.png";
        private const string OneTrustOman = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Oman.png";
        private const string OneTrustBahrainEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Bahrain-English.png";
        private const string OneTrustBahrain = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Bahrain.png";
        private const string OneTrustSlovakiaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Slovakia-English.png";
        private const string OneTrustSlovakia = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Slovakia.png";
        private const string OneTrustUkraineEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Ukraine-English.png";
        private const string OneTrustUkraineUkrainian = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Ukraine.png";
        private const string OneTrustSingaporeEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Singapore-English.png";
        private const string OneTrustCroatiaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Croatia-English.png";
        private const string OneTrustCroatia = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Croatia.png";
        private const string OneTrustCyprusEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Cyprus-English.png";
        private const string OneTrustCyprus = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Cyprus.png";
        private const string OneTrustSwitzerlandEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Switzerland-English.png";
        private const string OneTrustSwitzerland = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Switzerland.png";
        private const string OneTrustFranceEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-France-English.png";
        private const string OneTrustFrance = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-France.png";
        private const string OneTrustRomaniaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Romania-English.png";
        private const string OneTrustRomania = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Romania.png";
        private const string OneTrustTaiwanEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Taiwan-English.png";
        private const string OneTrustTaiwan = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Taiwan.png";
        private const string OneTrustSloveniaEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Slovenia-English.png";
        private const string OneTrustSlovenia = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Slovenia.png";
        private const string OneTrustCzechEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Czech-English.png";
        private const string OneTrustCzech = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Czech.png";
        private const string OneTrustSwedenEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Sweden-English.png";
        private const string OneTrustSweden = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Sweden.png";
        private const string OneTrustHungaryEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Hungary-English.png";
        private const string OneTrustHungary = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Hungary.png";
        private const string OneTrustDenmarkEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Denmark-English.png";
        private const string OneTrustDenmark = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Denmark.png";
        private const string OneTrustSpainEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Spain-English.png";
        private const string OneTrustSpain = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Spain.png";
        private const string OneTrustTurkeyEnglish = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Turkey-English.png";
        private const string OneTrustTurkey = "https://cdn.brightline.example/apps/CookieInformation/OneTrust-Turkey.png";

        private const string GermanHubCopyrightString = "© 2025 Brightline Germany GmbH. All rights reserved.";
        private const string SaudiHubCopyrightString = "© 2025 Brightline General Trading FZE, Registered in Dubai, Company No. 00000000";
        private const string UaeHubCopyrightString = "© 2025 Brightline General Trading LLC. Registered in Dubai. Company No. 0000000";

        /// <summary>
        /// Malta's only language. IsDefault is true, and because it is the sole entry in Malta's
        /// Languages list, no other language there competes for that flag. Its LanguageCode is the
        /// same as in the other four variants, so the country code is what tells these markets
        /// apart, while the CMS address and cookie image carry the per-market difference. The
        /// benefit icon addresses in this object are written out in full rather than built from
        /// OnboardingCdnBaseUrl, so editing that constant does not change them.
        /// </summary>
        private readonly Language _englishLanguageMalta = new()
        {
            IsDefault = true,
            LanguageCode = "en-gb",
            LanguageTitle = "English",
            SaleOverlayUrl = "http://cdn.brightline.example/COMMON/Items/Default/Default/Sale/en/sale-corner-icon-topleft.png",
            CookiePolicyImageUrl = OneTrustMaltaEnglish,
            CmsBaseUrl = "https://www.brightline-mt.example/en/",
            Onboarding = new Onboarding
            {
                OnboardingBannerImageUrl = $"{OnboardingCdnBaseUrl}/onboarding_banner_mt_en.png",
                OnboardingTitle = "Don't miss out!",
                OnboardingLeadingText = "Enable push notifications to get updates on:",
                OnboardingTrailingText = "",
                OnboardingBenefitsList = [
                    new("https://cdn.brightline.example/apps/onboarding/brightline/icon1_mt_en.png", "1000s of new arrivals"),
                    new("https://cdn.brightline.example/apps/onboarding/brightline/icon2_mt_en.png", "The latest fashion trends"),
                    new("https://cdn.brightline.example/apps/onboarding/brightline/icon3_mt_en.png", "Exclusive childrenswear brands"),
                ],
            },
        };

        /// <summary>
        /// Ireland's variant builds its banner and all three icon paths from OnboardingCdnBaseUrl
        /// with an _ie_en file suffix. OnboardingTrailingText is set to an empty string here, as in
        /// every variant in this class, so a reader of that property gets empty text rather than
        /// whatever default the type would give.
        /// </summary>
        private readonly Language _englishLanguageIreland = new()
        {
            IsDefault = true,
            LanguageCode = "en-gb",
            LanguageTitle = "English",
            SaleOverlayUrl = "http://cdn.brightline.example/COMMON/Items/Default/Default/Sale/en/sale-corner-icon-topleft.png",
            CookiePolicyImageUrl = OneTrustIrelandEnglish,
            CmsBaseUrl = "https://www.brightline-ie.example/en/",
            Onboarding = new Onboarding
            {
                OnboardingBannerImageUrl = $"{OnboardingCdnBaseUrl}/onboarding_banner_ie_en.png",
                OnboardingTitle = "Don't miss out!",
                OnboardingLeadingText = "Enable push notifications to get updates on:",
                OnboardingTrailingText = "",
                OnboardingBenefitsList = [
                    new($"{OnboardingCdnBaseUrl}/icon1_ie_en.png", "The Brightline Sale"),
                    new($"{OnboardingCdnBaseUrl}/icon2_ie_en.png", "1000s of new arrivals"),
                    new($"{OnboardingCdnBaseUrl}/icon3_ie_en.png", "The latest fashion trends"),
                ],
            },
        };

        /// <summary>
        /// Has the same shape as the Ireland variant, with the _au_en suffix, its own CMS address
        /// and cookie image, and different benefit wording and order. Each benefit pairs an image
        /// address with a caption through a two-argument constructor: image first, then text.
        /// </summary>
        private readonly Language _englishLanguageAustralia = new()
        {
            IsDefault = true,
            LanguageCode = "en-gb",
            LanguageTitle = "English",
            SaleOverlayUrl = "http://cdn.brightline.example/COMMON/Items/Default/Default/Sale/en/sale-corner-icon-topleft.png",
            CookiePolicyImageUrl = OneTrustAustraliaEnglish,
            CmsBaseUrl = "https://www.brightline-au.example/en/",
            Onboarding = new Onboarding
            {
                OnboardingBannerImageUrl = $"{OnboardingCdnBaseUrl}/onboarding_banner_au_en.png",
                OnboardingTitle = "Don't miss out!",
                OnboardingLeadingText = "Enable push notifications to get updates on:",
                OnboardingTrailingText = "",
                OnboardingBenefitsList = [
                    new($"{OnboardingCdnBaseUrl}/icon1_au_en.png", "The latest fashion trends"),
                    new($"{OnboardingCdnBaseUrl}/icon2_au_en.png", "1000s of new arrivals"),
                    new($"{OnboardingCdnBaseUrl}/icon3_au_en.png", "Exclusive British Brands"),
                ],
            },
        };

        /// <summary>
        /// UAE English variant, using the English UAE cookie image. The object is created once per
        /// provider, and the Country built for the UAE on each call refers to this same instance,
        /// not a copy.
        /// </summary>
        private readonly Language _englishLanguageUnitedArabEmirates = new()
        {
            IsDefault = true,
            LanguageCode = "en-gb",
            LanguageTitle = "English",
            SaleOverlayUrl = "http://cdn.brightline.example/COMMON/Items/Default/Default/Sale/en/sale-corner-icon-topleft.png",
            CookiePolicyImageUrl = OneTrustUaeEnglish,
            CmsBaseUrl = "https://www.brightline-ae.example/en/",
            Onboarding = new Onboarding
            {
                OnboardingBannerImageUrl = $"{OnboardingCdnBaseUrl}/onboarding_banner_ae_en.png",
                OnboardingTitle = "Don't miss out!",
                OnboardingLeadingText = "Enable push notifications to get updates on:",
                OnboardingTrailingText = "",
                OnboardingBenefitsList = [
                    new($"{OnboardingCdnBaseUrl}/icon1_ae_en.png", "The latest fashion trends"),
                    new($"{OnboardingCdnBaseUrl}/icon2_ae_en.png", "Exclusive childrenswear brands"),
                    new($"{OnboardingCdnBaseUrl}/icon3_ae_en.png", "1000s of new arrivals"),
                ],
            },
        };

        /// <summary>
        /// Like Malta's, this variant writes its benefit icon addresses out in full, so only the
        /// banner follows OnboardingCdnBaseUrl. It shares the en-gb LanguageCode with the other
        /// variants, so the US market is identified by its country code, not by this object's
        /// language.
        /// </summary>
        private readonly Language _englishLanguageUSA = new()
        {
            IsDefault = true,
            LanguageCode = "en-gb",
            LanguageTitle = "English",
            SaleOverlayUrl = "http://cdn.brightline.example/COMMON/Items/Default/Default/Sale/en/sale-corner-icon-topleft.png",
            CookiePolicyImageUrl = OneTrustUsaEnglish,
            CmsBaseUrl = "https://www.brightline-us.example/en/",
            Onboarding = new Onboarding
            {
                OnboardingBannerImageUrl = $"{OnboardingCdnBaseUrl}/onboarding_banner_us_en.png",
                OnboardingTitle = "Don't miss out!",
                OnboardingLeadingText = "Enable push notifications to get updates on:",
                OnboardingTrailingText = "",
                OnboardingBenefitsList = [
                    new("https://cdn.brightline.example/apps/onboarding/brightline/icon1_us_en.png", "Exclusive qualiy childrenswear brands"),
                    new("https://cdn.brightline.example/apps/onboarding/brightline/icon2_us_en.png", "1000s of new arrivals"),
                    new("https://cdn.brightline.example/apps/onboarding/brightline/icon3_us_en.png", "The latest fashion trends"),
                ]
            }
        };

        /// <summary>
        /// Each link is built from a platform value, a profile address and a base icon. The object
        /// initializer then adds the 2x and 3x density icons to the same instance. The same link
        /// objects appear in every list that DefaultLinkSet returns.
        /// </summary>
        private readonly SocialMediaLink _facebookSocialMediaLink = new(SocialMediaPlatform.Facebook, "https://www.facebook.com/brightlineofficial",
            "https://cdn.brightline.example/apps/socialmedia/icons/facebook.png")
        {
            ImageUrlDoubleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/facebook-@2x.png",
            ImageUrlTripleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/facebook-@3x.png"
        };

        private readonly SocialMediaLink _instagramSocialMediaLink = new(SocialMediaPlatform.Instagram, "https://www.instagram.com/brightlineofficial",
            "https://cdn.brightline.example/apps/socialmedia/icons/instagram.png")
        {
            ImageUrlDoubleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/instagram-@2x.png",
            ImageUrlTripleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/instagram-@3x.png"
        };

        private readonly SocialMediaLink _youtubeSocialMediaLink = new(SocialMediaPlatform.Youtube, "https://www.youtube.com/brightlineshopping",
            "https://cdn.brightline.example/apps/socialmedia/icons/youtube.png")
        {
            ImageUrlDoubleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/youtube-@2x.png",
            ImageUrlTripleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/youtube-@3x.png"
        };

        private readonly SocialMediaLink _twitterSocialMediaLink = new(SocialMediaPlatform.Twitter, "https://twitter.com/brightlineofficial",
            "https://cdn.brightline.example/apps/socialmedia/icons/twitter.png")
        {
            ImageUrlDoubleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/twitter-@2x.png",
            ImageUrlTripleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/twitter-@3x.png"
        };

        /// <summary>
        /// Pinterest is the last link DefaultLinkSet adds, so it comes last in each country's
        /// social media list.
        /// </summary>
        private readonly SocialMediaLink _pinterestSocialMediaLink = new(SocialMediaPlatform.Pinterest, "https://www.pinterest.co.uk/brightlineofficial",
            "https://cdn.brightline.example/apps/socialmedia/icons/pinterest.png")
        {
            ImageUrlDoubleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/pinterest-@2x.png",
            ImageUrlTripleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/pinterest-@3x.png"
        };

        private readonly SocialMediaLink _vkSocialMediaLink = new(SocialMediaPlatform.VKSocial, "https://vk.com/brightlinedirect",
            "https://cdn.brightline.example/apps/socialmedia/icons/vk.png")
        {
            ImageUrlDoubleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/vk-@2x.png",
            ImageUrlTripleDensity = "https://cdn.brightline.example/apps/socialmedia/icons/vk-@3x.png"
        };

        /// <summary>
        /// Takes only the essentials service and passes it to the base class. The provider keeps no
        /// other state set in the constructor. In C#, instance field initializers run before the
        /// base constructor, so the language and link fields are already filled in even if
        /// GetSupportedCountries is reached during base construction.
        /// </summary>
        public CountryProvider(
            IEssentials essentials) : base(essentials)
        {
        }

        /// <summary>
        /// Get-only properties with initializers. Each value is fixed when the provider is created
        /// and cannot be reassigned afterwards.
        /// </summary>
        public bool CountrySelectorSearchBarIsVisible { get; } = true;

        public bool CountrySelectorIsSorted { get; } = true;

        /// <summary>
        /// Held as a string so the leading zero is kept; a numeric type would drop it.
        /// </summary>
        public string DefaultContingencyPhoneNumber { get; } = "01632960000";

        public string DefaultContingencyUrl { get; } = $"brightline.example/help";

        /// <summary>
        /// The home country, then one country for each English variant above. Every country gets
        /// the standard social media links, the store links and the API address.
        /// </summary>
        public override List<Country> GetSupportedCountries()
        {
            // Appends to the list the base class returns. Any base-provided countries therefore
            // come first, followed by the five added here in this order: Ireland, Malta,
            // Australia, United Arab Emirates, USA.
            var countries = base.GetSupportedCountries();
            // Each call creates new Country objects. The collection expression puts the shared
            // Language field into a new one-element list, so two calls return different Country
            // instances that hold the same Language instance.
            countries.Add(new Country { Name = "Ireland", CountryCode = "ie", CountryCodeAlpha2 = "IE", Languages = [_englishLanguageIreland] });
            countries.Add(new Country { Name = "Malta", CountryCode = "mt", CountryCodeAlpha2 = "MT", Languages = [_englishLanguageMalta] });
            countries.Add(new Country { Name = "Australia", CountryCode = "au", CountryCodeAlpha2 = "AU", Languages = [_englishLanguageAustralia] });
            countries.Add(new Country { Name = "United Arab Emirates", CountryCode = "ae", CountryCodeAlpha2 = "AE", Languages = [_englishLanguageUnitedArabEmirates] });
            countries.Add(new Country { Name = "USA", CountryCode = "us", CountryCodeAlpha2 = "US", Languages = [_englishLanguageUSA] });

            // Covers the whole list, not just the five added countries. Values the base class set
            // on its own countries for these five properties are replaced here.
            foreach (var country in countries)
            {
                country.BaseUrl = NextBaseApiUrl;
                // DefaultLinkSet is called once per country, so each country gets its own list.
                // Adding or removing a link for one country leaves the others unchanged, but the
                // link objects inside the lists are shared.
                country.SocialMediaLinks = DefaultLinkSet();
                country.BranchAttributeAndroidUrl = _defaultBranchAttributeAndroidUrl;
                country.BranchAttributeDesktopUrl = _defaultBranchAttributeDesktopUrl;
                country.BranchAttributeiPhoneUrl = _defaultBranchAttributeiPhoneUrl;
            }

            // Returns the list obtained from the base call, now extended with the five countries
            // and with every entry updated by the loop.
            return countries;
        }

        /// <summary>
        /// Builds a new list on each call from the same five link fields, always in this order:
        /// Facebook, Instagram, YouTube, Twitter, Pinterest. It takes no arguments, so every
        /// country receives the same set and order.
        /// </summary>
        private List<SocialMediaLink> DefaultLinkSet()
        {
            return
            [
                _facebookSocialMediaLink,
                _instagramSocialMediaLink,
                _youtubeSocialMediaLink,
                _twitterSocialMediaLink,
                _pinterestSocialMediaLink
            ];
        }
    }
}
