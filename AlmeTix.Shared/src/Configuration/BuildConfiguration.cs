/*
 * Holds two compile-time string constants: the API key for configuration and the API key for the
 * tracking service.
 */
namespace AlmeTix.Shared.Configuration
{
    public static class BuildConfiguration
    {
        public const string ConfigAPIKey = "YOUR_CONFIG_API_KEY";
        public const string ConfigAPIKeyTrackingService = "YOUR_TRACKING_SERVICE_API_KEY";
    }
}
