// Stand-in for LaunchDarkly.ClientSdk: the namespace the Android code imports; flags come through the app's own service.
namespace LaunchDarkly.Sdk.Client
{
    public sealed class LdClient
    {
    }
}
