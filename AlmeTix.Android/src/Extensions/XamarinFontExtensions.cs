/*
 * Exposes Xamarin.Forms' non-public static ToTypeface conversion for any IFontElement by finding
 * it through reflection and invoking it.
 */
using System.Linq;
using System.Reflection;
using Android.Graphics;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AlmeTix.Android.Extensions
{
    public static class XamarinFontExtensions
    {
        public static Typeface ToTypeface(this IFontElement fontElement)
        {
            // Single throws unless exactly one non-public static method matches the name, the
            // single IFontElement parameter and the Typeface return type; the search is repeated
            // on every call.
            var methodInfo = typeof(FontExtensions)
                .GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(IsCorrectSignature);

            return (Typeface)methodInfo.Invoke(null, new[] { fontElement });
        }

        private static bool IsCorrectSignature(MethodInfo methodInfo)
        {
            return
                methodInfo.Name == "ToTypeface"
                && methodInfo.GetParameters().Length == 1
                && methodInfo.GetParameters()[0].ParameterType == typeof(IFontElement)
                && methodInfo.ReturnType == typeof(Typeface);
        }
    }
}
