// Stands in for the toolkit's Xamarin.CommunityToolkit.ObjectModel and .Extensions namespaces: app files
// import them, but call none of their members, so each holds just one of its (memberless here) classes.
namespace Xamarin.CommunityToolkit.ObjectModel
{
    public static class CommandFactory
    {
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
    }
}
