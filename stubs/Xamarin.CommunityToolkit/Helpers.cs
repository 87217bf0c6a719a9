// Stands in for Xamarin.CommunityToolkit.Helpers.XCT (the toolkit's init hook) and the MediaElement state
// enum (Xamarin.CommunityToolkit.UI.Views.MediaElementState) the app's video controller reports.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        // The toolkit needs no set-up; the call keeps a reference to this assembly, as in the real library.
        public static void Init()
        {
        }
    }
}

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum MediaElementState { Closed, Opening, Buffering, Playing, Paused, Stopped }
}
