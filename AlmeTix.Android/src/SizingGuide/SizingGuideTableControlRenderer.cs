/*
 * Draws a SizingGuideTableControl directly on the canvas: a full background, one colored band per
 * row, optional grid lines, and optional lines around header rows. All sizes on the control are in
 * dip and are converted to device pixels using the context's display metrics. A change to any
 * listed property invalidates the view so Draw runs again, while changes to other properties do
 * not.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Android.SizingGuide;
using AlmeTix.Shared.SizingGuide.Controls;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SizingGuideTableControl), typeof(SizingGuideTableControlRenderer))]

namespace AlmeTix.Android.SizingGuide
{
    public class SizingGuideTableControlRenderer : ViewRenderer
    {
        readonly DisplayMetrics _displayMetrics;

        public SizingGuideTableControlRenderer(Context context) : base(context)
        {
            _displayMetrics = context.Resources.DisplayMetrics;
        }

        /// <summary>
        /// These are the property names whose changes trigger a repaint here. Keep the list in step
        /// with the properties Draw reads.
        /// </summary>
        static readonly List<string> DependentProperties = new()
        {
            nameof(SizingGuideTableControl.ColumnWidth),
            nameof(SizingGuideTableControl.ColumnCount),
            nameof(SizingGuideTableControl.Rows),
            nameof(SizingGuideTableControl.PrimaryBackgroundColor),
            nameof(SizingGuideTableControl.SecondaryBackgroundColor),
            nameof(SizingGuideTableControl.GridLineWidth),
            nameof(SizingGuideTableControl.GridLineColor),
            nameof(SizingGuideTableControl.GridLineShowHorizontal),
            nameof(SizingGuideTableControl.GridLineShowVertical),
            nameof(SizingGuideTableControl.HeaderLineWidth),
            nameof(SizingGuideTableControl.HeaderLineColor),
            nameof(SizingGuideTableControl.HeaderLineShowHorizontal),
            nameof(SizingGuideTableControl.HeaderLineShowVertical)
        };

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (DependentProperties.Contains(e.PropertyName))
            {
                Invalidate();
            }
        }

        public override void Draw(Canvas canvas)
        {
            // Nothing is drawn, not even the base drawing, when the element is not a
            // SizingGuideTableControl, as before an element is attached.
            var view = Element as SizingGuideTableControl;
            if (view == null)
            {
                return;
            }

            RectF canvasRect = new(0, 0, Width, Height);
            float columnWidthPixels = GetDevicePixels((float)view.ColumnWidth);

            Paint paint = new();

            // Fill background
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = view.BackgroundColor.ToAndroid();
            // The background covers the whole view, so it shows below the last row when the rows
            // total less than Height.
            canvas.DrawRect(canvasRect, paint);

            float rowStartPixels = 0;
            for (int i = 0; i < view.Rows.Length; i++)
            {
                var row = view.Rows[i];

                float rowHeightPixels = GetDevicePixels((float)row.Height);

                // Header rows and even-indexed rows use PrimaryBackgroundColor, and the others use
                // SecondaryBackgroundColor. For example, rows header, body, body get primary,
                // secondary, primary.
                paint.Color = (row.IsHeader || i % 2 == 0 ? view.PrimaryBackgroundColor : view.SecondaryBackgroundColor).ToAndroid();

                canvas.DrawRect(new RectF(0, rowStartPixels, Width, rowStartPixels + rowHeightPixels), paint);

                rowStartPixels += rowHeightPixels;
            }

            Paint rulePaint = new();
            rulePaint.SetStyle(Paint.Style.Stroke);

            // Draw grid vertical lines
            rulePaint.StrokeWidth = GetDevicePixels((float)view.GridLineWidth);
            rulePaint.Color = view.GridLineColor.ToAndroid();
            // Stroke width and color are set even when the lines are skipped. A zero width or a
            // false flag suppresses the lines.
            if (view.GridLineShowVertical && view.GridLineWidth > 0)
            {
                // ColumnCount + 1 lines mark both outer edges. For example, 3 columns of 50 dip at
                // density 2 put full-height lines at x = 0, 100, 200 and 300 px.
                for (int i = 0; i < (view.ColumnCount + 1); i++)
                {
                    float x = i * columnWidthPixels;
                    canvas.DrawLine(x, 0, x, Height, rulePaint);
                }
            }
            // Draw grid horizontal lines
            if (view.GridLineShowHorizontal && view.GridLineWidth > 0)
            {
                rowStartPixels = 0;

                for (int i = 0; i < view.Rows.Length; i++)
                {
                    var row = view.Rows[i];
                    float rowHeightPixels = GetDevicePixels((float)row.Height);

                    // One line is drawn at the top of each row, plus a final line below the last
                    // row, so n rows get n + 1 lines.
                    canvas.DrawLine(0, rowStartPixels, Width, rowStartPixels, rulePaint);

                    rowStartPixels += rowHeightPixels;
                }
                canvas.DrawLine(0, rowStartPixels, Width, rowStartPixels, rulePaint);
            }

            // Draw header vertical lines
            rulePaint.StrokeWidth = GetDevicePixels((float)view.HeaderLineWidth);
            rulePaint.Color = view.HeaderLineColor.ToAndroid();
            if (view.HeaderLineShowVertical && view.HeaderLineWidth > 0)
            {
                rowStartPixels = 0;

                foreach (var row in view.Rows)
                {
                    float rowHeightPixels = GetDevicePixels((float)row.Height);
                    if (row.IsHeader)
                    {
                        // Header vertical lines use the same column positions as the grid lines
                        // but span only the header row's own height.
                        for (int i = 0; i < (view.ColumnCount + 1); i++)
                        {
                            float x = i * columnWidthPixels;
                            canvas.DrawLine(x, rowStartPixels, x, rowStartPixels + rowHeightPixels, rulePaint);
                        }
                    }
                    rowStartPixels += rowHeightPixels;
                }
            }
            // Draw header horizontal lines
            if (view.HeaderLineShowHorizontal && view.HeaderLineWidth > 0)
            {
                rowStartPixels = 0;

                // The top header line is moved down by HeaderLineWidth / 2, while the bottom one
                // sits on the row's lower edge.
                float headerLineHalf = (float)(view.HeaderLineWidth / 2);

                foreach (var row in view.Rows)
                {
                    float rowHeightPixels = GetDevicePixels((float)row.Height);
                    if (row.IsHeader)
                    {
                        canvas.DrawLine(0, rowStartPixels + headerLineHalf, Width, rowStartPixels + headerLineHalf, rulePaint);
                        canvas.DrawLine(0, rowStartPixels + rowHeightPixels, Width, rowStartPixels + rowHeightPixels, rulePaint);
                    }
                    rowStartPixels += rowHeightPixels;
                }
            }
            // The base drawing runs after all custom painting, so anything it draws appears on top
            // of the table.
            base.Draw(canvas);
        }

        float GetDevicePixels(float dip)
        {
            // Multiplies dip by the screen density, so 10 dip at density 2.0 becomes 20 px.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dip, _displayMetrics);
        }
    }
}
