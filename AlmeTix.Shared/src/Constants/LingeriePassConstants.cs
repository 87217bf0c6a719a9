/*
 * Holds display text for the Lingerie Pass screens, the lifestyle tray and promotional code entry,
 * plus three storage keys for the shopper's saved sizes and lifestyle.
 */
namespace AlmeTix.Shared.Constants
{
    public class LingeriePassConstants
    {
        public const string DefaultPageTitle = "Your Lingerie Pass";
        /// <summary>
        /// The asterisk on the band and cup size labels, against "(optional)" on lifestyle, is only
        /// text, and this class enforces none of it.
        /// </summary>
        public const string BandSizeOptionText = "Band Size*";
        public const string BandSizePlaceholderText = "Choose Band Size";
        public const string CupSizeOptionText = "Cup Size*";
        public const string CupSizePlaceholderText = "Choose Cup Size";
        public const string LifestyleOptionText = "My Lifestyle (optional)";
        public const string LifestylePlaceholderText = "Choose My Lifestyle";
        public const string ContinueButtonText = "Continue";
        public const string MyDetailsHeader = "My Details";
        public const string MyDetailsBandSize = "Band:";
        public const string MyDetailsCupSize = "Cup:";
        public const string MyDetailsLifestyle = "My Lifestyle:";
        public const string PillsHeader = "More Categories";
        public const string RecomendationsButtonText = "View More";
        public const string EditButtonText = "Edit";
        /// <summary>
        /// TrayTitle is MyDetailsLifestyle without its colon.
        /// </summary>
        public const string TrayTitle = "My Lifestyle";
        public const string TraySubTitle = "Multiple selections can be applied";
        public const string TrayButtonText = "Confirm";
        public const string EpinTitle = "Add Promotional Code";
        /// <summary>
        /// The ten-digit rule appears only in this message, and no check on code length is made
        /// here.
        /// </summary>
        public const string EpinSubTitle = "Enter your 10 digit code to receive your offer. Terms & Conditions apply.";
        public const string EpinPlaceholderText = "Promotion Code";
        public const string EpinInvalidText = "We are sorry but the promotion code you entered is not valid.";
        public const string EpinValidText = "Thank you. Your code has been accepted and will automatically apply at checkout.";
        /// <summary>
        /// These snake-case keys name stored values, so changing one leaves data saved under the
        /// old key unread.
        /// </summary>
        public const string KeychainBandSize = "lingerie_passport_band_size";
        public const string KeychainCupSize = "lingerie_passport_cup_size";
        public const string KeychainLifestyle = "lingerie_passport_lifestyle";
    }
}
