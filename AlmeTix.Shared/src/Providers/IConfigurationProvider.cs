/*
 * Exposes read-only SDK keys, service endpoints and a cookie encryption key. ConfigurationProvider
 * implements it by returning a fixed string for each property.
 */
namespace AlmeTix.Shared.Providers
{
    public interface IConfigurationProvider
    {
        string GAClientId { get; }
        string AppCenterKey { get; }
        string BranchKey { get; }
        string PrisatixBeaconURL { get; }
        string PrisatixApplicationID { get; }
        string ExponeaAccessToken { get; }
        string ExponeaProjectToken { get; }
        string ExponeaBaseUrl { get; }
        string CookieEncryptionKey { get; }
    }
}
