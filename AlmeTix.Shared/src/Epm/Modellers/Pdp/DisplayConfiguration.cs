/*
 * String constants whose values mix spaced labels such as "Care Instructions" and "Copy Text 1"
 * with joined ones such as "CompositionData" and "CountryOfOrigin"; the C# names do not show
 * which, so check the value before reusing one.
 */
namespace AlmeTix.Shared.Epm.Modellers.Pdp
{
    public static class DisplayConfiguration
    {
        public const string CARE_INSTRUCTIONS = "Care Instructions";
        public const string COMPOSITION = "Composition";
        public const string COMPOSITION_DATA = "CompositionData";
        public const string COPY = "Copy";
        /// <summary>
        /// COPY_TEXT_1 to 6 and LINKS_1 to 3 differ only by the trailing digit after a space.
        /// </summary>
        public const string COPY_TEXT_1 = "Copy Text 1";
        public const string COPY_TEXT_2 = "Copy Text 2";
        public const string COPY_TEXT_3 = "Copy Text 3";
        public const string COPY_TEXT_4 = "Copy Text 4";
        public const string COPY_TEXT_5 = "Copy Text 5";
        public const string COPY_TEXT_6 = "Copy Text 6";
        public const string COUNTRY_OF_ORIGIN = "CountryOfOrigin";
        public const string LINKS_1 = "Links 1";
        public const string LINKS_2 = "Links 2";
        public const string LINKS_3 = "Links 3";
        public const string MEASUREMENTS = "Measurements";
        /// <summary>
        /// MULTI_BUY's value is "Multibuy" as one word, unlike the split in the constant name.
        /// </summary>
        public const string MULTI_BUY = "Multibuy";
        public const string MULTI_BUY_TYPE = "MultibuyType";
        public const string PRODUCT_INFORMATION_LIST = "ProductInformationList";
        public const string TERMS_AND_CONDITIONS = "TermsAndConditions";
        public const string TONE_OF_VOICE = "Tone of Voice";
        public const string WASHING_INSTRUCTIONS = "Washing Instructions";
    }
}
