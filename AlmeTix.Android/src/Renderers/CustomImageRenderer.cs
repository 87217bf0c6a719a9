/*
 * Registers a renderer for every Xamarin.Forms Image that adds nothing to the fast ImageRenderer
 * beyond its constructors.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.FastRenderers;

[assembly: ExportRenderer(typeof(Image), typeof(AlmeTix.Android.Renderers.CustomImageRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class CustomImageRenderer : ImageRenderer
    {
        public CustomImageRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        /// <summary>
        /// Both JNI arguments are ignored; the base is built from the static Forms.Context instead.
        /// </summary>
        [Obsolete]
        public CustomImageRenderer(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(Forms.Context)
        {
        }
    }
}
