/*
 * Draws the help bubble body as a filled rounded rectangle. The corner radius comes from the
 * element's CornerRadius, converted from density-independent units to device pixels, and the fill
 * comes from the element's BackgroundColor. The shape is rebuilt and assigned as the native view's
 * background whenever the element raises a property change.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Shared.Controls;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;

[assembly: Xamarin.Forms.ExportRenderer(typeof(HelpBubbleBodyView), typeof(AlmeTix.Android.Renderers.HelpBubbleBodyViewRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class HelpBubbleBodyViewRenderer : ViewRenderer
    {
        DisplayMetrics _displayMetrics;

        public HelpBubbleBodyViewRenderer(Context context) : base(context)
        {
            // Read once here and reused by GetDevicePixels for every conversion.
            _displayMetrics = context.Resources.DisplayMetrics;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Element is not HelpBubbleBodyView element)
            {
                return;
            }

            // Runs for any property name, not only CornerRadius or BackgroundColor, so each
            // notification builds a new drawable.
            UpdateBackgroundShape(element);
        }

        void UpdateBackgroundShape(HelpBubbleBodyView element)
        {
            var radius = GetDevicePixels((float)element.CornerRadius);
            // The eight values are an x and y radius for each of the four corners. The null inset
            // and inner radii give a solid shape with no hole.
            var background = new ShapeDrawable(new RoundRectShape(new float[] {
                radius, radius, radius, radius,
                radius, radius, radius, radius
            }, null, null))
            {
                Paint =
                {
                    Color = element.BackgroundColor.ToAndroid()
                }
            };
            Background = background;
        }

        private float GetDevicePixels(float dip)
        {
            // For example, a CornerRadius of 8 on a screen with density 2.0 gives 16 device
            // pixels.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dip, _displayMetrics);
        }
    }
}
