using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace AlmeTix.Android.Renderers
{
    /// <summary>
    /// Default Forms rendering only; gives the container its own renderer type.
    /// </summary>
    public class HelpBubbleContainerViewRenderer : ViewRenderer
    {
        public HelpBubbleContainerViewRenderer(Context context) : base(context)
        {
        }
    }
}
