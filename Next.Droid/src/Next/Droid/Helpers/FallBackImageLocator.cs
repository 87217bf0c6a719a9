/*
 * Picks a placeholder drawable for an image URL. Every non-word character is stripped from the
 * URL, and "nml_fallback_" is prefixed to form a drawable resource name, which is looked up in the
 * current activity's package. When the URL is empty or no such resource exists, the default
 * fallback drawable is returned.
 */
using System;
using Android.Graphics.Drawables;
using System.Text.RegularExpressions;
using AndroidX.Core.Content;
using Xamarin.Essentials;

namespace Next.Droid.Helpers
{
    public class FallBackImageLocator : IFallBackImageLocator
    {
        private const string _drawable = "drawable";

        public Drawable GetFallDrawable(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                var regex = new Regex(@"[\W]");
                // For example, "a/b-c.png" becomes "abcpng", giving the resource name
                // "nml_fallback_abcpng".
                var newString = regex.Replace(url, string.Empty);
                var valueToCompare = $"nml_fallback_{newString}";
                var resourceId = Xamarin.Essentials.Platform.CurrentActivity.Resources.GetIdentifier(valueToCompare, _drawable, Xamarin.Essentials.Platform.CurrentActivity.PackageName);

                // GetIdentifier returns 0 when no resource of that name and type exists.
                if (resourceId is 0)
                {
                    return ContextCompat.GetDrawable(Xamarin.Essentials.Platform.CurrentActivity, Resource.Drawable.nml_fallback_br1);
                }

                return ContextCompat.GetDrawable(Xamarin.Essentials.Platform.CurrentActivity, resourceId);
            }
            
            return ContextCompat.GetDrawable(Xamarin.Essentials.Platform.CurrentActivity, Resource.Drawable.nml_fallback_br1);
        }
    }
}
