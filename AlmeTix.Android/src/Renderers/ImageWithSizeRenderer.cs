/*
 * After each Android measure pass, reports the loaded image's intrinsic pixel size to the
 * ImageWithSize element through UpdateImageSize.
 */
using Android.Content;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.FastRenderers;

[assembly: ExportRenderer(typeof(ImageWithSize), typeof(AlmeTix.Android.Renderers.ImageWithSizeRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class ImageWithSizeRenderer : ImageRenderer
    {
        public ImageWithSizeRenderer(Context context) : base(context)
        {
        }
        
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var drawable = Control?.Drawable;
            // Drawables without an intrinsic size report -1, so only an image with a positive
            // width and height is reported.
            if (drawable is { IntrinsicWidth: > 0, IntrinsicHeight: > 0 } &&  Element is ImageWithSize element)
            {
                // Pushes only on change, so repeated measures of the same image don't keep calling
                // back into the element.
                if (element.ImageWidth != drawable.IntrinsicWidth || element.ImageHeight != drawable.IntrinsicHeight)
                {
                    element.UpdateImageSize(drawable.IntrinsicWidth, drawable.IntrinsicHeight);
                }
            }
        }
    }
}
