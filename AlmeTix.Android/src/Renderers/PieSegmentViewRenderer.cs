/*
 * Draws a PieSegmentView as a circle inscribed in the view. A filled background disc comes first,
 * then a wedge in BorderColor sweeping Angle degrees clockwise from twelve o'clock, then an
 * optional ring border on top. Draw calls the three helpers in that order each time the view is
 * drawn. OnElementPropertyChanged invalidates the view when a property in DependentProperties
 * changes. Widths given in dp become pixels through the display metrics captured in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PieSegmentView), typeof(AlmeTix.Android.Renderers.PieSegmentViewRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class PieSegmentViewRenderer : ViewRenderer
    {
        private readonly DisplayMetrics _displayMetrics;
        /// <summary>
        /// Names of the properties whose change triggers a redraw; a change to a property not
        /// listed here leaves the old drawing on screen.
        /// </summary>
        private static readonly List<string> DependentProperties = new List<string>
        {
            nameof(PieSegmentView.BackgroundColor),
            nameof(PieSegmentView.BorderColor),
            nameof(PieSegmentView.BorderWidth),
            nameof(PieSegmentView.Angle),
            nameof(PieSegmentView.Style),
            nameof(PieSegmentView.Width),
            nameof(PieSegmentView.Height)
        };

        public PieSegmentViewRenderer(Context context) : base(context)
        {
            _displayMetrics = context.Resources.DisplayMetrics;
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (DependentProperties.Contains(e.PropertyName))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Does not call base.Draw, and nothing is drawn unless the element is a PieSegmentView.
        /// </summary>
        public override void Draw(Canvas canvas)
        {
            if (!(Element is PieSegmentView element))
            {
                return;
            }

            var rect = new RectF(0, 0, Width, Height);
        
            DrawBackground(rect, canvas, element);

            DrawPieSegment(rect, canvas, element);
            DrawBorder(rect, canvas, element);
        }

        private void DrawBackground(RectF rect, Canvas canvas, PieSegmentView element)
        {
            var backgroundPaint = new Paint();
            backgroundPaint.SetStyle(Paint.Style.Fill);
            backgroundPaint.Color = element.BackgroundColor.ToAndroid();
            
            // The radius is half the shorter side so the circle fits: a 100 x 60 view gives radius
            // 30 centred at (50, 30).
            var radius = Math.Min(rect.CenterX(), rect.CenterY());
          
            var path = new Path();
            
            path.AddCircle(rect.CenterX(), rect.CenterY(), radius, Path.Direction.Cw);
            path.Close();

            canvas.DrawPath(path, backgroundPaint);
        }

        private void DrawPieSegment(RectF rect, Canvas canvas, PieSegmentView element)
        {
            var paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = element.BorderColor.ToAndroid();

            var borderWidth = GetDevicePixels((float)element.BorderWidth);

            var radius = Math.Min(rect.CenterX(), rect.CenterY());
            // Pulls the wedge in to the centre line of the border stroke: radius 30 with
            // BorderWidth 2 dp at density 3 (6 px) becomes 27.
            radius -= borderWidth / 2;

            var path = new Path();
            
            path.MoveTo(rect.CenterX(), rect.CenterY());
            path.LineTo(rect.CenterX(), rect.CenterY() - radius);
            // Android angles run clockwise from three o'clock, so 270 is twelve o'clock; an Angle
            // of 90 fills the top-right quarter.
            path.AddArc(rect.CenterX() - radius, rect.CenterY() - radius, 
                rect.CenterX() + radius, rect.CenterY() + radius, 270, (float)element.Angle);
            path.LineTo(rect.CenterX(), rect.CenterY());
            path.Close();

            canvas.DrawPath(path, paint);
        }

        private void DrawBorder(RectF rect, Canvas canvas, PieSegmentView element)
        {
            // No ring is drawn for zero width, but the wedge has already been drawn in
            // BorderColor.
            if (element.BorderWidth == 0)
            {
                return;
            }

            var borderWidth = GetDevicePixels((float)element.BorderWidth);
            var borderPaint = new Paint
            {
                Color = element.BorderColor.ToAndroid(),
                StrokeWidth = borderWidth
            };

            borderPaint.SetStyle(Paint.Style.Stroke);

            var radius = Math.Min(rect.CenterX(), rect.CenterY());
            
            var path = new Path();
            
            // The stroke is centred on the path, so shrinking the radius by half the width keeps
            // the ring's outer edge on the inscribed circle.
            path.AddCircle(rect.CenterX(), rect.CenterY(), radius - borderWidth / 2, Path.Direction.Cw);
            
            path.Close();

            canvas.DrawPath(path, borderPaint);
        }

        private float GetDevicePixels(float dip)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dip, _displayMetrics);
        }
    }
}
