/*
 * Applies the LabelWithLineSpacing element's LineSpacing to the native TextView when an element is
 * attached.
 */
using Android.Content;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(LabelWithLineSpacing), typeof(AlmeTix.Android.Renderers.LabelWithLineSpacingRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class LabelWithLineSpacingRenderer : LabelRenderer
    {
        private LabelWithLineSpacing LineSpacingLabel { get; set; }

        public LabelWithLineSpacingRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // Captured only when there was no previous element.
                LineSpacingLabel = (LabelWithLineSpacing)Element;
            }

            // Without an element the extra spacing is 0. SetLineSpacing adds this many pixels to
            // each line, and the 1.0 multiplier keeps the normal line height. Later LineSpacing
            // changes are not handled here.
            var spacing = LineSpacingLabel?.LineSpacing ?? 0d;

            Control.SetLineSpacing((float) spacing, 1.0f);
            UpdateLayout();
        }
    }
}
