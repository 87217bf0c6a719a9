// Stand-in for Xamarin.Essentials' Android-only color converters (ColorExtensions): System.Drawing.Color to and from global::Android.Graphics.Color.
namespace Xamarin.Essentials
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToPlatformColor(this System.Drawing.Color color) => new global::Android.Graphics.Color(color.R, color.G, color.B, color.A);
    }
}
