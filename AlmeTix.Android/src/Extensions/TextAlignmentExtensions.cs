/*
 * Maps a Xamarin.Forms TextAlignment to Android gravity flags, with one method per axis: Start and
 * End become top and bottom vertically, and start and end horizontally.
 */
using Android.Views;
using Xamarin.Forms;
using TextAlignment = Xamarin.Forms.TextAlignment;

namespace AlmeTix.Android.Extensions
{
    public static class TextAlignmentExtensions
    {
        public static GravityFlags ConvertToVerticalAlignment(this TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.Start:
                    return GravityFlags.Top;
                case TextAlignment.End:
                    return GravityFlags.Bottom;
                // Center, and any other value, falls back to centre gravity.
                default:
                    return GravityFlags.Center;
            }
        }

        public static GravityFlags ConvertToHorizontalAlignment(this TextAlignment alignment)
        {
            switch (alignment)
            {
                // Start rather than Left, so a right-to-left layout direction mirrors the
                // alignment.
                case TextAlignment.Start:
                    return GravityFlags.Start;
                case TextAlignment.End:
                    return GravityFlags.End;
                default:
                    return GravityFlags.Center;
            }
        }
    }
}
