namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// The SDK keys of the app's build. The keys of the live accounts are not part of the source:
    /// each build puts its own in place of these placeholders.
    /// </summary>
    public class ConfigurationProvider : IConfigurationProvider
    {
        public string GAClientId => "YOUR_GA_CLIENT_ID";
        public string AppCenterKey => "YOUR_APPCENTER_KEY";
        public string BranchKey => "YOUR_BRANCH_KEY";
        public string PrisatixBeaconURL => "YOUR_PRISATIX_BEACON_URL";
        public string PrisatixApplicationID => "YOUR_PRISATIX_APPLICATION_ID";
        public string ExponeaAccessToken => "YOUR_EXPONEA_ACCESS_TOKEN";
        public string ExponeaProjectToken => "YOUR_EXPONEA_PROJECT_TOKEN";
        public string ExponeaBaseUrl => "YOUR_EXPONEA_BASE_URL";
        public string CookieEncryptionKey => "YOUR_COOKIE_ENCRYPTION_KEY";
    }
}
