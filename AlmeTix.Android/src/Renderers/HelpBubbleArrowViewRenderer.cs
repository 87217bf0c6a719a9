/*
 * Draws the HelpBubbleArrowView as a filled triangle pointing up, coloured with the element's
 * BackgroundColor. A nested Shape builds the same triangle path both for drawing and for the view
 * outline. The renderer wraps that shape in a new ShapeDrawable whenever an element property
 * changes.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(HelpBubbleArrowView), typeof(AlmeTix.Android.Renderers.HelpBubbleArrowViewRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class HelpBubbleArrowViewRenderer : ViewRenderer
    {
        private class TriangleShape : Shape
        {
            public override void Draw(Canvas canvas, Paint paint)
            {
                var path = GetTrianglePath();
                canvas.DrawPath(path, paint);
            }
            
            public override void GetOutline(Outline outline)
            {
                Path path = GetTrianglePath();
                // API 30 and later accept any path through SetPath; older versions need
                // SetConvexPath, which this triangle satisfies because a triangle is convex.
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= 30)
                {
                    outline.SetPath(path);
                }
                else
                {
                    outline.SetConvexPath(path);
                }
            }
        
            private Path GetTrianglePath()
            {
                var path = new Path();
                // The apex sits at the top centre and the base along the bottom edge: for a 20 x
                // 10 shape the points are (0,10), (10,0) and (20,10).
                path.MoveTo(0, Height);
                path.LineTo(Width / 2, 0);
                path.LineTo(Width, Height);
                path.Close();
                return path;
            }
        }
        
        public HelpBubbleArrowViewRenderer(Context context) : base(context)
        {
        }
        
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (!(Element is HelpBubbleArrowView element))
            {
                return;
            }

            // Rebuilt on every property change, whichever property it was, so a new
            // BackgroundColor is picked up.
            var shape = new ShapeDrawable(new TriangleShape());
            shape.Paint.Color = element.BackgroundColor.ToAndroid();
            Background = shape;
        }
    }
}
