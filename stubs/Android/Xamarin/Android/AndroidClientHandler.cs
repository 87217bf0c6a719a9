// Stand-in for Mono.Android's Xamarin.Android.Net.AndroidClientHandler: the platform HTTP handler,
// here the plain .NET one.
namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : System.Net.Http.HttpClientHandler
    {
    }
}
