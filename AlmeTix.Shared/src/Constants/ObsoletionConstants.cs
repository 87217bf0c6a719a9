/*
 * Replacement hints, each naming what to use instead. Being const, they can serve as attribute
 * arguments such as an Obsolete message, which must be compile-time constants.
 */
namespace AlmeTix.Shared.Constants
{
    public static class ObsoletionConstants
    {
        public const string ImageProvider = "Please use platform images as detailed here: https://wiki.example/mobile-apps/images";
        public const string ColourProvider = "Please use ColorResources as detailed here: https://wiki.example/mobile-apps/styling-valvavex-clients";
        public const string AnalyticsProvider = "Please use ILoggingProvider StartTimerAction and StopTimerAction";
        public const string PriceFormatter = "Please use IPriceFormatter";
        public const string LoggingProvider = "Use non-Obsolete methods on ILoggingProvider";
    }
}
