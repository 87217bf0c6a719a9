/*
 * Converts between dips and pixels using the density of the current activity's display, read again
 * on every call. With no current activity or display the scale is 1.0, so values pass through
 * unchanged apart from rounding.
 */
using Android.Util;
using Xamarin.Essentials;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class PixelDipConverterProvider : IPixelDipConverterProvider
    {
        private DisplayMetrics GetDisplayMetrics()
        {
            var display = Platform.CurrentActivity?
                .WindowManager?
                .DefaultDisplay;

            if (display == null)
            {
                return null;
            }

            var displayMetrics = new DisplayMetrics();
            // GetRealMetrics measures the full display, including system decoration areas.
            display.GetRealMetrics(displayMetrics);

            return displayMetrics;
        }

        private float GetScale()
        {
            DisplayMetrics displayMetrics = GetDisplayMetrics();

            return displayMetrics?.Density ?? 1.0f;
        }

        public int GetDipsFromPixel(float pixels)
        {
            // https://stackoverflow.com/questions/4605527/converting-pixels-to-dp/4605848
            return (int)AddHalfPoint(pixels / GetScale());
        }

        /// <summary>
        /// Example: 10 dips at density 2.75 gives 27.5; adding 0.5 gives 28.0, which is truncated
        /// to 28.
        /// </summary>
        public int GetPixelFromDips(float dips)
        {
            // https://stackoverflow.com/questions/4605527/converting-pixels-to-dp/4605848
            return (int)AddHalfPoint(dips * GetScale());
        }

        public float GetDipsFromPixelFloat(float pixels)
        {
            return AddHalfPoint(pixels / GetScale());
        }

        public float GetPixelFromDipsFloat(float dips)
        {
            return AddHalfPoint(dips * GetScale());
        }

        private float AddHalfPoint(float num)
        {
            // Shifting away from zero before the int cast, which truncates toward zero, rounds
            // halves outward: -27.5 becomes -28.0 and then -28.
            var halfPoint = num >= 0 ? 0.5f : -0.5f;
            return num + halfPoint; // 0.5 is added or subtracted to round to the nearest integer
        }
    }
}
