/*
 * An immutable request holding environment, provider and channel codes. All three are set once
 * through the constructor and stored as given, without checks.
 */
namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class NavigationRequest
    {
        public NavigationRequest(
            string environmentCode,
            string providerCode,
            string channelCode)
        {
            EnvironmentCode = environmentCode;
            ProviderCode = providerCode;
            ChannelCode = channelCode;
        }

        public string EnvironmentCode { get; }
        public string ProviderCode { get; }
        public string ChannelCode { get; }
    }
}
