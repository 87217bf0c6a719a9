/*
 * Applies a shared ViewControlStyle to a native Android view, converting every dip measurement to
 * pixels through the injected converter. Padding for each side is set only when the style gives
 * it, and the view's other paddings are kept. The background comes from a GradientDrawable. With
 * border widths and a border colour, it is wrapped in an inset LayerDrawable to show uneven side
 * widths. Otherwise a plain fill is set when a background colour exists, and with neither the
 * background is left unchanged.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;
using View = Android.Views.View;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class AndroidViewStyleApplicator : ControlStyleApplicator<View, ViewControlStyle>, IAndroidViewStyleApplicator
    {
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider;

        public AndroidViewStyleApplicator(IControlStyleProvider controlStyleProvider, IPixelDipConverterProvider pixelDipConverterProvider) : base(controlStyleProvider)
        {
            _pixelDipConverterProvider = pixelDipConverterProvider;
        }

        public override void ApplyStyle(View view, ViewControlStyle style)
        {
            // A null view or style throws ArgumentNullException before anything is changed.
            view = view ?? throw new ArgumentNullException(nameof(view));
            style = style ?? throw new ArgumentNullException(nameof(style));

            if (style.LeftPadding.HasValue)
            {
                view.SetPadding(_pixelDipConverterProvider.GetPixelFromDips(style.LeftPadding.Value), view.PaddingTop, view.PaddingRight, view.PaddingBottom);
            }

            if (style.TopPadding.HasValue)
            {
                view.SetPadding(view.PaddingLeft, _pixelDipConverterProvider.GetPixelFromDips(style.TopPadding.Value), view.PaddingRight, view.PaddingBottom);
            }

            if (style.RightPadding.HasValue)
            {
                view.SetPadding(view.PaddingLeft, view.PaddingTop, _pixelDipConverterProvider.GetPixelFromDips(style.RightPadding.Value), view.PaddingBottom);
            }

            if (style.BottomPadding.HasValue)
            {
                view.SetPadding(view.PaddingLeft, view.PaddingTop, view.PaddingRight, _pixelDipConverterProvider.GetPixelFromDips(style.BottomPadding.Value));
            }

            // A border needs both widths and a colour, so a border with no colour falls through to
            // the plain background branch.
            if (style.BorderWidths.HasValue && style.BorderColor.HasValue)
            {
                SetBorderWidth(view, style.BorderWidths.Value, style.BackgroundColour, style.BorderColor.Value, style.CornerRadius);
            }
            else if (style.BackgroundColour.HasValue)
            {
                // The background-only path gives a filled shape with optional rounded corners and
                // no stroke.
                var shape = new GradientDrawable();
                shape.SetColor(style.BackgroundColour.Value.ToAndroid());

                if (style.CornerRadius.HasValue)
                {
                    shape.SetCornerRadii(ToCornerRadii(style.CornerRadius.Value));
                }

                view.Background = shape;
            }
        }

        private void SetBorderWidth(View view, Thickness borderWidths, Color? backgroundColor, Color borderColor, CornerRadius? borderCornerRadius)
        {
            var shape = new GradientDrawable();
            if (backgroundColor.HasValue)
            {
                shape.SetColor(backgroundColor.Value.ToAndroid());
            }

            // Holds the largest side width, so widths 1,2,1,4 give a 4 dip stroke on every side.
            var minWidth = (float)Math.Max(Math.Max(Math.Max(borderWidths.Left, borderWidths.Top), borderWidths.Right), borderWidths.Bottom);
            // The side offsets are zero or negative: widths 1,2,1,4 give -3,-2,-3,0. Negative
            // insets enlarge the layer past the view on the thinner sides, moving the 4 dip stroke
            // outward so only that side's own width overlaps the view.
            var left = borderWidths.Left - minWidth;
            var top = borderWidths.Top - minWidth;
            var right = borderWidths.Right - minWidth;
            var bottom = borderWidths.Bottom - minWidth;
            var borderPixels = _pixelDipConverterProvider.GetPixelFromDips(minWidth);

            shape.SetStroke(borderPixels, borderColor.ToAndroid());

            var layerDrawable = new LayerDrawable(new Drawable[] { shape });
            layerDrawable.SetLayerInset(
                0,
                _pixelDipConverterProvider.GetPixelFromDips((float)left),
                _pixelDipConverterProvider.GetPixelFromDips((float)top),
                _pixelDipConverterProvider.GetPixelFromDips((float)right),
                _pixelDipConverterProvider.GetPixelFromDips((float)bottom)
            );

            if (borderCornerRadius.HasValue)
            {
                // The radii are set after wrapping, and the layer draws this same shape object, so
                // it picks them up.
                shape.SetCornerRadii(ToCornerRadii(borderCornerRadius.Value));
            }

            view.Background = layerDrawable;
        }

        /// <summary>
        /// Repeats each corner's radius as its x and y radius, in the order top-left, top-right,
        /// bottom-right, bottom-left, then converts every value from dips to pixels.
        /// </summary>
        private float[] ToCornerRadii(CornerRadius r)
        {
            // see GradientDrawable.setCornerRadii() for the array sizes in Android
            return new[]
            {
                r.TopLeft, r.TopLeft, // top-left
                r.TopRight, r.TopRight, // top-right
                r.BottomRight, r.BottomRight, // bottom-right
                r.BottomLeft, r.BottomLeft // bottom-left
            }.Select<double, float>(d => _pixelDipConverterProvider.GetPixelFromDips((float)d)).ToArray();
        }
    }
}
