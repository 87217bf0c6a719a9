using AlmeTix.Shared.Enumerations;
using Xamarin.Forms;

namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Style of a text label. Every value is optional; a null leaves the label's own value.
    /// </summary>
    public class LabelControlStyle : ControlStyle
    {
        public LabelControlStyle()
        {
        }

        /// <summary>
        /// Positional order: font, font size, font attributes, text colour, text alignment,
        /// multiline text, line spacing, minimal text padding, line height, text case, on-attached
        /// listener selector colour, bold attached behaviour flag, tint colour, adjusted font size,
        /// minimum font size, text padding, lines max, text shadow, strikethrough, letter spacing,
        /// underline. The names after that are the same settings under the names other callers use.
        /// </summary>
        public LabelControlStyle(
            FontDescriptor fontDescriptor = null,
            float? fontSize = null,
            FontAttributes fontAttributes = default,
            Color? textColor = null,
            TextAlignment? horizontalTextAlignment = null,
            bool? multilineText = null,
            float? lineSpacing = null,
            float? minimalTextPadding = null,
            float? lineHeight = null,
            TextCaseRequest textCaseRequest = default,
            Color? onAttachedListenerSelectorColor = null,
            bool? boldAttachedBehavior = null,
            Color? tintColor = null,
            float? adjustedFontSize = null,
            float? minimumFontSize = null,
            Thickness? textPadding = null,
            int? linesMax = null,
            bool? textHasShadow = null,
            bool? lineThroughText = null,
            float? letterSpacing = null,
            bool? underline = null,
            Color? backgroundColor = null,
            Thickness? margin = null,
            float? marginTop = null,
            bool? centreOnScreen = null,
            Color? keyTextColor = null,
            int? numberOfLines = null,
            bool? isTruncateHead = null,
            FontDescriptor font = null,
            TextAlignment? textAlignment = null,
            TextCaseRequest? textCase = null,
            Color? color = null,
            float? topMargin = null,
            bool? strikethrough = null)
        {
            FontDescriptor = fontDescriptor ?? font;
            FontSize = fontSize;
            FontAttributes = fontAttributes;
            TextColor = textColor ?? color;
            TextAlignment = horizontalTextAlignment ?? textAlignment;
            MultilineText = multilineText;
            LineSpacing = lineSpacing;
            MinimalTextPadding = minimalTextPadding;
            LineHeight = lineHeight;
            TextCase = textCase ?? textCaseRequest;
            OnAttachedListenerSelectorColor = onAttachedListenerSelectorColor;
            BoldAttachedBehavior = boldAttachedBehavior;
            TintColor = tintColor;
            AdjustedFontSize = adjustedFontSize;
            MinimumFontSize = minimumFontSize;
            Padding = textPadding;
            LinesMax = linesMax ?? numberOfLines;
            TextHasShadow = textHasShadow;
            Strikethrough = lineThroughText ?? strikethrough;
            LetterSpacing = letterSpacing;
            Underline = underline;
            BackgroundColor = backgroundColor;
            Margin = margin;
            MarginTop = marginTop ?? topMargin;
            CentreOnScreen = centreOnScreen;
            KeyTextColor = keyTextColor;
            IsTruncateHead = isTruncateHead;
        }

        public FontDescriptor FontDescriptor { get; set; }
        public float? FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public Color? TextColor { get; set; }
        public TextAlignment? TextAlignment { get; set; }
        public bool? MultilineText { get; set; }
        public float? LineSpacing { get; set; }
        public float? MinimalTextPadding { get; set; }
        public float? LineHeight { get; set; }
        public TextCaseRequest TextCase { get; set; }
        public Color? OnAttachedListenerSelectorColor { get; set; }
        public bool? BoldAttachedBehavior { get; set; }
        public Color? TintColor { get; set; }
        public float? AdjustedFontSize { get; set; }
        public float? MinimumFontSize { get; set; }
        public Thickness? Padding { get; set; }
        public int? LinesMax { get; set; }
        public bool? TextHasShadow { get; set; }
        public bool? Strikethrough { get; set; }
        public float? LetterSpacing { get; set; }
        public bool? Underline { get; set; }
        public Color? BackgroundColor { get; set; }
        public Thickness? Margin { get; set; }
        public float? MarginTop { get; set; }
        public bool? CentreOnScreen { get; set; }
        public Color? KeyTextColor { get; set; }
        public bool? IsTruncateHead { get; set; }
        public bool? LineBreakCanExpand { get; set; }
        public float? LineBreakOption { get; set; }
    }
}
