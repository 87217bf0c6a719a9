using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Xamarin.Forms.Platform.Android;

namespace AlmeTix.Android.Providers.SupportProviders
{
    /// <summary>
    /// Applies a ButtonControlStyle to a text view that acts as a button: its font, text and a
    /// filled or bordered rectangle behind it. A null style property leaves that aspect as it is.
    /// </summary>
    public class AndroidLabelButtonStyleApplicator : AndroidTextViewStyleApplicator<ButtonControlStyle>, IAndroidLabelButtonStyleApplicator
    {
        public AndroidLabelButtonStyleApplicator(
            IControlStyleProvider controlStyleProvider,
            ITypefaceLoadingProvider typefaceLoadingProvider,
            IPixelDipConverterProvider pixelDipConverterProvider,
            IStringFormatProvider stringFormatProvider)
            : base(controlStyleProvider, typefaceLoadingProvider, pixelDipConverterProvider, stringFormatProvider)
        {
        }

        public override void ApplyStyle(TextView textView, ButtonControlStyle style)
        {
            textView = textView ?? throw new ArgumentNullException(nameof(textView));
            style = style ?? throw new ArgumentNullException(nameof(style));

            if (style.Font != null)
            {
                textView.SetTypeface(_typefaceLoadingProvider.GetFont(style.Font.FontPath), AndroidLabelStyleApplicator.ToTypefaceStyle(style.FontAttributes));
            }
            if (style.FontSize != null)
            {
                textView.SetTextSize(ComplexUnitType.Sp, style.FontSize.Value);
            }
            if (style.TextColor != null)
            {
                textView.SetTextColor(style.TextColor.Value.ToAndroid());
            }
            // As for buttons, a background is drawn for a fill colour or a complete border only.
            if (style.BackgroundColor != null || (style.BorderColor != null && style.BorderWidth != null))
            {
                var background = new GradientDrawable();
                background.SetShape(ShapeType.Rectangle);
                if (style.CornerRadius != null)
                {
                    background.SetCornerRadius(_pixelDipConverterProvider.GetPixelFromDips(style.CornerRadius.Value));
                }
                if (style.BorderColor != null && style.BorderWidth != null)
                {
                    background.SetStroke(_pixelDipConverterProvider.GetPixelFromDips(style.BorderWidth.Value), style.BorderColor.Value.ToAndroid());
                }
                background.SetColor((style.BackgroundColor ?? Xamarin.Forms.Color.Transparent).ToAndroid().ToArgb());
                textView.Background = background;
            }
            if (style.Padding != null)
            {
                SetPadding(textView, style.Padding.Value);
            }
            if (style.TextAlignment != null)
            {
                textView.TextAlignment = AndroidButtonStyleApplicator.GetTextAlignment(style.TextAlignment.Value);
            }
            if (style.TextCharacterSpacing != null)
            {
                textView.LetterSpacing = style.TextCharacterSpacing.Value;
            }
            if (style.UnderlineColour != null)
            {
                textView.SetTextColor(style.UnderlineColour.Value.ToAndroid());
                textView.PaintFlags |= PaintFlags.UnderlineText;
            }
            if (style.TextCaseRequest == TextCaseRequest.ForceCaps)
            {
                textView.Text = textView.Text?.ToUpper();
            }
            else if (style.TextCaseRequest == TextCaseRequest.ForceTitleCase)
            {
                textView.Text = _stringFormatProvider.ToTitleCase(textView.Text);
            }
        }
    }
}
