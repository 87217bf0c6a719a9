using System.Collections.Generic;
using AlmeTix.Shared.Models.SocialMedia;

namespace AlmeTix.Shared.Models.International
{
    /// <summary>
    /// A country the shop trades in, with its languages and the per-country links the app opens.
    /// </summary>
    public class Country
    {
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public string CountryCodeAlpha2 { get; set; }
        public string FlagImgUrl { get; set; }
        public string BaseUrl { get; set; }
        public string SearchCriteriaBaseUrl { get; set; }
        public string ConsumerVersionOverride { get; set; }
        public string HelpUrlNativeLanguage { get; set; }
        public string HelpUrlEnglishLanguage { get; set; }
        public string ContingencyUrlText { get; set; }
        public string ContingencyPhoneNumberText { get; set; }
        public string BranchAttributeDesktopUrl { get; set; }
        public string BranchAttributeiPhoneUrl { get; set; }
        public string BranchAttributeAndroidUrl { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// The same flag as IsSelected.
        /// </summary>
        public bool Selected
        {
            get => IsSelected;
            set => IsSelected = value;
        }

        public List<Language> Languages { get; set; } = new List<Language>();
        /// <summary>
        /// The language marked selected in Languages, so it follows whichever language is chosen.
        /// </summary>
        public Language SelectedLanguage => Languages?.Find(language => language.IsSelected);
        public List<SocialMediaLink> SocialMediaLinks { get; set; } = new List<SocialMediaLink>();
    }
}
