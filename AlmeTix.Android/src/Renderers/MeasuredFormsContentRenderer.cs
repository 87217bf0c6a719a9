using Android.Content;
using AlmeTix.Android.Renderers;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(MeasuredFormsContent), typeof(MeasuredFormsContentRenderer))]

namespace AlmeTix.Android.Renderers
{
    /// <summary>
    /// Default Forms rendering of a MeasuredFormsContent; the MeasuredFormsContentViewGroup that
    /// hosts it finds it by this type and measures its Element to size itself.
    /// </summary>
    public class MeasuredFormsContentRenderer : ViewRenderer
    {
        public MeasuredFormsContentRenderer(Context context) : base(context)
        {
        }
    }
}
