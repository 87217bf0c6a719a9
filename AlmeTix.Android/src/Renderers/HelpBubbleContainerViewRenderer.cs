/*
 * Registers a plain Android view renderer for the help bubble container control, adding nothing
 * beyond the base renderer.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(AlmeTix.Shared.Controls.HelpBubbleContainerView), typeof(AlmeTix.Android.Renderers.HelpBubbleContainerViewRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class HelpBubbleContainerViewRenderer : ViewRenderer
    {
        public HelpBubbleContainerViewRenderer(Context context) : base(context)
        {
        }
    }
}
