/*
 * Draws a RoundedCornerView as a filled shape, either a plain rectangle or a path with its own
 * radius at each corner, with an optional stroked border on top. Draw chooses the shape routine
 * from CornerRadius and passes it to DrawView. DrawView calls that routine once with the fill
 * paint and once more with the border paint. The fill comes from GradientBrush when one is set,
 * otherwise from BackgroundColor. A change to any property listed in DependentProperties triggers
 * a redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(RoundedCornerView), typeof(AlmeTix.Android.Renderers.RoundedCornerViewRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class RoundedCornerViewRenderer : ViewRenderer
    {
        private readonly DisplayMetrics _displayMetrics;
        /// <summary>
        /// A default CornerRadius has all four radii at zero; an element equal to it gets the plain
        /// rectangle.
        /// </summary>
        private static readonly CornerRadius ZeroCornerRadius = new CornerRadius();
        private static readonly List<string> DependentProperties = new List<string>
        {
            nameof(RoundedCornerView.BackgroundColor),
            nameof(RoundedCornerView.BorderColor),
            nameof(RoundedCornerView.BorderWidth),
            nameof(RoundedCornerView.CornerRadius),
            nameof(RoundedCornerView.GradientBrush),
            nameof(RoundedCornerView.Style),
            nameof(RoundedCornerView.Width),
            nameof(RoundedCornerView.Height)
        };
        /// <summary>
        /// Resolved when the renderer is created; GetRequiredService throws if no ILoggingProvider
        /// is registered.
        /// </summary>
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        public RoundedCornerViewRenderer(Context context) : base(context)
        {
            _displayMetrics = context.Resources.DisplayMetrics ?? new DisplayMetrics();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (DependentProperties.Contains(e.PropertyName))
            {
                Invalidate();
            }
        }

        public override void Draw(Canvas canvas)
        {
            if (!(Element is RoundedCornerView element))
            {
                return;
            }

            var rect = new RectF(0, 0, Width, Height);

            Action<RectF, Canvas, RoundedCornerView, Paint> drawMethod = DrawRounded;

            // Only an all-zero radius uses DrawRectangle; any non-zero corner goes through the
            // path.
            if (element.CornerRadius.Equals(ZeroCornerRadius))
            {
                drawMethod = DrawRectangle;
            }

            DrawView(rect, canvas, element, drawMethod);
        }

        private void DrawView(RectF rect, Canvas canvas, RoundedCornerView element,
            Action<RectF, Canvas, RoundedCornerView, Paint> drawMethod)
        {
            var backgroundPaint = new Paint();
            // A brush that is set but empty draws no fill, and BackgroundColor is not used.
            if (element.GradientBrush is { } brush)
            {
                if (!brush.IsEmpty)
                {
                    // Brush points are fractions of the view size: start (0,0) and end (1,0) on a
                    // 200 x 50 view give a horizontal gradient from x 0 to x 200. The colour and
                    // offset arrays come from the same stops in the same order. Clamp repeats the
                    // end colours beyond the points.
                    var shader = new LinearGradient(
                        rect.Width() * (float) brush.StartPoint.X,
                        rect.Height() * (float) brush.StartPoint.Y,
                        rect.Width() * (float) brush.EndPoint.X,
                        rect.Height() * (float) brush.EndPoint.Y,
                        brush.GradientStops.Select(stop => stop.Color.ToAndroid().ToArgb()).ToArray(),
                        brush.GradientStops.Select(stop => (float) stop.Offset).ToArray(),
                        Shader.TileMode.Clamp);

                    backgroundPaint.SetShader(shader);
                    drawMethod(rect, canvas, element, backgroundPaint);
                }
            }
            else
            {
                backgroundPaint.SetStyle(Paint.Style.Fill);
                backgroundPaint.Color = element.BackgroundColor.ToAndroid();
                drawMethod(rect, canvas, element, backgroundPaint);
            }
            
            // With no border, only the fill is drawn.
            if (element.BorderWidth == 0)
            {
                return;
            }

            var borderWidth = GetDevicePixels((float)element.BorderWidth);
            var borderPaint = new Paint();
            borderPaint.SetStyle(Paint.Style.Stroke);
            borderPaint.Color = element.BorderColor.ToAndroid();
            borderPaint.StrokeWidth = borderWidth;
            // A new RectF is needed because the draw routines inset the rectangle they are given,
            // and the fill pass has already inset rect.
            drawMethod(new RectF(0, 0, Width, Height), canvas, element, borderPaint);
        }

        private void DrawRectangle(RectF rect, Canvas canvas, RoundedCornerView element, Paint paint)
        {
            var borderWidth = GetDevicePixels((float)element.BorderWidth);
            // Fill and border both shrink by half the border width, so the centred stroke stays
            // inside the view and the fill lines up with it. A 2 dp border at density 3 is 6 px,
            // which insets 3 px on each side.
            rect.Inset(borderWidth / 2, borderWidth / 2);
            canvas.DrawRect(rect, paint);
        }

        private void DrawRounded(RectF rect, Canvas canvas, RoundedCornerView element, Paint paint)
        {
            // Already halved here, unlike in DrawRectangle.
            var borderWidth = GetDevicePixels((float)element.BorderWidth) / 2;
            
            rect.Inset(borderWidth, borderWidth);
           
            // An inset of 0 leaves the corner radii as set.
            DrawWithInset(rect, canvas, element, 0.0f, paint);
        }

        private void DrawWithInset(RectF rect, Canvas canvas, RoundedCornerView element, float inset, Paint paint)
        {
            // Each radius is converted from dp to pixels, reduced by the inset, and clamped to at
            // least 0.
            var topLeft = GetDevicePixels((float)element.CornerRadius.TopLeft) - inset;
            var topRight = GetDevicePixels((float)element.CornerRadius.TopRight) - inset;
            var bottomLeft = GetDevicePixels((float)element.CornerRadius.BottomLeft) - inset;
            var bottomRight = GetDevicePixels((float)element.CornerRadius.BottomRight) - inset;

       
            topLeft = Math.Max(topLeft, 0.0f);
            topRight = Math.Max(topRight, 0.0f);
            bottomLeft = Math.Max(bottomLeft, 0.0f);
            bottomRight = Math.Max(bottomRight, 0.0f);
            
            var path = new Path();
            
            path.MoveTo(rect.Left, rect.Top + topLeft * 2);
            // Each corner is a quarter arc in a square whose side is twice the radius. Start
            // angles of 180, 270, 0 and 90 give the top-left, top-right, bottom-right and
            // bottom-left corners in clockwise order, and the connecting lines form the straight
            // edges. With a 100 x 40 rect and 10 px radii, the top-left arc ends at (10, 0) and
            // the top edge runs to (90, 0).
            path.AddArc(rect.Left, rect.Top, rect.Left + topLeft * 2, rect.Top + topLeft * 2, 180, 90);
            path.LineTo(rect.Right - topRight, rect.Top);
            path.ArcTo(rect.Right - topRight * 2, rect.Top, rect.Right, rect.Top + topRight * 2, 270, 90, false);
            path.LineTo(rect.Right, rect.Bottom - bottomRight);
            path.ArcTo(rect.Right - bottomRight * 2, rect.Bottom - bottomRight * 2, rect.Right, rect.Bottom, 0, 90,
                false);
            path.LineTo(rect.Left + bottomLeft, rect.Bottom);
            path.ArcTo(rect.Left, rect.Bottom - bottomLeft * 2, rect.Left + bottomLeft * 2, rect.Bottom, 90, 90,
                false);
            path.Close();

            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// If the conversion throws, the error is logged and 1 px is returned, so drawing continues
        /// with that value as the width or radius.
        /// </summary>
        private float GetDevicePixels(float dip)
        {
            try
            {
                return TypedValue.ApplyDimension(ComplexUnitType.Dip, dip, _displayMetrics);
            }
            catch (Exception ex)
            {
                _loggingProvider.TrackError(GetType().Name, ex.Message, ex, "GetDevicePixels");
            }

            return 1.0f;
        }
    }
}
