using System;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Widget;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AlmeTix.Android.Providers.SupportProviders
{
    /// <summary>
    /// Applies a LabelControlStyle to a native text view. Every style property is optional, and a
    /// null property leaves that aspect of the view as it is.
    /// </summary>
    public class AndroidLabelStyleApplicator : AndroidTextViewStyleApplicator<LabelControlStyle>, IAndroidLabelStyleApplicator
    {
        public AndroidLabelStyleApplicator(
            IControlStyleProvider controlStyleProvider,
            ITypefaceLoadingProvider typefaceLoadingProvider,
            IPixelDipConverterProvider pixelDipConverterProvider,
            IStringFormatProvider stringFormatProvider)
            : base(controlStyleProvider, typefaceLoadingProvider, pixelDipConverterProvider, stringFormatProvider)
        {
        }

        /// <summary>
        /// The text is set before the style, so the style's text case applies to it.
        /// </summary>
        public void SetText(TextView textView, string styleId, string text)
        {
            textView = textView ?? throw new ArgumentNullException(nameof(textView));
            textView.Text = text;
            ApplyStyle(textView, styleId);
        }

        public override void ApplyStyle(TextView textView, LabelControlStyle style)
        {
            textView = textView ?? throw new ArgumentNullException(nameof(textView));
            style = style ?? throw new ArgumentNullException(nameof(style));

            if (style.FontDescriptor != null)
            {
                textView.SetTypeface(_typefaceLoadingProvider.GetFont(style.FontDescriptor.FontPath), ToTypefaceStyle(style.FontAttributes));
            }
            if (style.FontSize != null)
            {
                textView.SetTextSize(ComplexUnitType.Sp, style.FontSize.Value);
            }
            if (style.TextColor != null)
            {
                textView.SetTextColor(style.TextColor.Value.ToAndroid());
            }
            if (style.BackgroundColor != null)
            {
                textView.SetBackgroundColor(style.BackgroundColor.Value.ToAndroid());
            }
            if (style.TextAlignment != null)
            {
                textView.TextAlignment = AndroidButtonStyleApplicator.GetTextAlignment(style.TextAlignment.Value);
            }
            if (style.Padding != null)
            {
                SetPadding(textView, style.Padding.Value);
            }
            if (style.LetterSpacing != null)
            {
                textView.LetterSpacing = style.LetterSpacing.Value;
            }
            if (style.LineSpacing != null)
            {
                textView.SetLineSpacing(_pixelDipConverterProvider.GetPixelFromDipsFloat(style.LineSpacing.Value), 1f);
            }
            // A line limit wins over the multiline flag; a single line ends with an ellipsis.
            if (style.LinesMax != null && style.LinesMax.Value > 0)
            {
                textView.SetMaxLines(style.LinesMax.Value);
                textView.Ellipsize = TextUtils.TruncateAt.End;
            }
            else if (style.MultilineText == false)
            {
                textView.SetMaxLines(1);
                textView.Ellipsize = TextUtils.TruncateAt.End;
            }
            if (style.Underline == true)
            {
                textView.PaintFlags |= PaintFlags.UnderlineText;
            }
            if (style.Strikethrough == true)
            {
                textView.PaintFlags |= PaintFlags.StrikeThruText;
            }
            // The case change rewrites the text the view holds now.
            if (style.TextCase == TextCaseRequest.ForceCaps)
            {
                textView.Text = textView.Text?.ToUpper();
            }
            else if (style.TextCase == TextCaseRequest.ForceTitleCase)
            {
                textView.Text = _stringFormatProvider.ToTitleCase(textView.Text);
            }
        }

        internal static TypefaceStyle ToTypefaceStyle(FontAttributes fontAttributes)
        {
            bool bold = fontAttributes.HasFlag(FontAttributes.Bold);
            bool italic = fontAttributes.HasFlag(FontAttributes.Italic);
            return bold && italic ? TypefaceStyle.BoldItalic : bold ? TypefaceStyle.Bold : italic ? TypefaceStyle.Italic : TypefaceStyle.Normal;
        }
    }
}
