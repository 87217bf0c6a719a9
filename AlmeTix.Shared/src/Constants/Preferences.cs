/*
 * Holds keys for stored preferences, so changing a value leaves data saved under the old key
 * unread.
 */
namespace AlmeTix.Shared.Constants
{
    public class Preferences
    {
        public const string CardDetails = "CardDetails";
        public const string UseTouchId = "UseTouchId";
        public const string OnboardingShown = "OnboardingShown";
        /// <summary>
        /// The stored key is "BrariTraPinEnabled", not the constant name.
        /// </summary>
        public const string PinEnabled = "BrariTraPinEnabled";
        public const string CardEnabled = "CardEnabled";
        public const string NPToolTipShown = "NPToolTipShown";
        public const string BrariTraUserSignedIn = "BrariTraUserSignedIn";
        /// <summary>
        /// Same string as FeatureConstants.KeepMeLoggedIn, so this preference key and that feature
        /// switch share their text.
        /// </summary>
        public const string KeepMeLoggedIn = "KeepMeLoggedIn";
    }
}
