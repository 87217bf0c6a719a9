using AlmeTix.Shared.Enumerations;
using Xamarin.Forms;

namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Style of a button. Every value is optional; a null leaves the button's own value.
    /// </summary>
    public class ButtonControlStyle : ControlStyle
    {
        public ButtonControlStyle()
        {
        }

        /// <summary>
        /// Positional order: font, font size, font attributes, text colour, text alignment,
        /// vertical and horizontal tap target increase, text case, text padding, background colour,
        /// round button diameter, border width, border colour, tint colour, right image. The names
        /// after that are the same settings under the names other callers use.
        /// </summary>
        public ButtonControlStyle(
            FontDescriptor font = null,
            float? fontSize = null,
            FontAttributes fontAttributes = default,
            Color? textColor = null,
            TextAlignment? horizontalTextAlignment = null,
            float? increaseTapTargetVertical = null,
            float? increaseTapTargetHorizontal = null,
            TextCaseRequest textCase = default,
            Thickness? padding = null,
            Color? backgroundColor = null,
            int? roundButtonDiameter = null,
            int? borderThickness = null,
            Color? borderColor = null,
            Color? tintColor = null,
            bool? hasRightImage = null,
            Color? primaryColor = null,
            TextAlignment? textAlignment = null,
            float? marginLeft = null,
            float? marginRight = null,
            TextCaseRequest? textCaseRequest = null,
            float? cornerRadius = null,
            float? borderWidth = null,
            FontDescriptor fontDescriptor = null,
            float? borderRadius = null,
            TextAlignment? horizontalAlignment = null,
            double? widthRequest = null)
        {
            Font = font ?? fontDescriptor;
            FontSize = fontSize;
            FontAttributes = fontAttributes;
            TextColor = textColor ?? primaryColor;
            TextAlignment = horizontalTextAlignment ?? textAlignment ?? horizontalAlignment;
            IncreaseTapTargetVertical = increaseTapTargetVertical;
            IncreaseTapTargetHorizontal = increaseTapTargetHorizontal;
            TextCaseRequest = textCaseRequest ?? textCase;
            Padding = padding;
            BackgroundColor = backgroundColor;
            // A round button's corners are half its diameter.
            CornerRadius = cornerRadius ?? borderRadius ?? (roundButtonDiameter / 2f);
            BorderWidth = borderWidth ?? borderThickness;
            BorderColor = borderColor;
            TintColor = tintColor;
            HasRightImage = hasRightImage;
            MarginLeft = marginLeft;
            MarginRight = marginRight;
            WidthRequest = widthRequest;
        }

        public FontDescriptor Font { get; set; }

        /// <summary>
        /// The same setting as Font.
        /// </summary>
        public FontDescriptor FontDescriptor
        {
            get => Font;
            set => Font = value;
        }

        public float? FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public Color? TextColor { get; set; }
        public TextAlignment? TextAlignment { get; set; }
        public float? IncreaseTapTargetVertical { get; set; }
        public float? IncreaseTapTargetHorizontal { get; set; }
        public TextCaseRequest TextCaseRequest { get; set; }
        public Thickness? Padding { get; set; }
        public Color? BackgroundColor { get; set; }
        public float? CornerRadius { get; set; }
        public float? BorderWidth { get; set; }
        public Color? BorderColor { get; set; }
        public Color? TintColor { get; set; }
        public float? TextCharacterSpacing { get; set; }
        public Color? UnderlineColour { get; set; }
        public bool? HasRightImage { get; set; }
        public string ImageName { get; set; }
        public float? Height { get; set; }
        public float? MarginLeft { get; set; }
        public float? MarginRight { get; set; }
        public double? WidthRequest { get; set; }
    }
}
