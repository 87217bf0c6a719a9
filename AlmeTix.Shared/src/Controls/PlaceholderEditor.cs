/*
 * Extends the multi-line Editor with bindable line spacing and placeholder font settings
 * (attributes, family, size and case transform) that callers can set in code, bind or style from
 * XAML. Each CLR property reads and writes its static BindableProperty through GetValue and
 * SetValue, so bindings, styles and direct assignment all share one stored value. The class only
 * stores these values and applies none of them itself.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class PlaceholderEditor : Editor
    {
        private const double DefaultLineSpacing = 0.0;
        /// <summary>
        /// Placeholder font size starts at -1, and the getter returns that value until a size is
        /// set or bound.
        /// </summary>
        private const double DefaultPlaceholderFontSize = -1;

        public double LineSpacing
        {
            get => (double)GetValue(LineSpacingProperty);
            set => SetValue(LineSpacingProperty, value);
        }

        public FontAttributes PlaceholderFontAttributes
        {
            get => (FontAttributes)GetValue(PlaceholderFontAttributesProperty);
            set => SetValue(PlaceholderFontAttributesProperty, value);
        }

        public string PlaceholderFontFamily
        {
            get => (string)GetValue(PlaceholderFontFamilyProperty);
            set => SetValue(PlaceholderFontFamilyProperty, value);
        }

        public double PlaceholderFontSize
        {
            get => (double)GetValue(PlaceholderFontSizeProperty);
            set => SetValue(PlaceholderFontSizeProperty, value);
        }

        public TextTransform PlaceholderTextTransform
        {
            get => (TextTransform)GetValue(PlaceholderTextTransformProperty);
            set => SetValue(PlaceholderTextTransformProperty, value);
        }

        /// <summary>
        /// The default passed here is DefaultLineSpacing, so LineSpacing reads 0.0 on a new editor.
        /// </summary>
        public static readonly BindableProperty LineSpacingProperty = BindableProperty.Create(
            nameof(LineSpacing), typeof(double), typeof(PlaceholderEntry), DefaultLineSpacing);

        /// <summary>
        /// No default is passed, so the value starts at the enum's zero value, FontAttributes.None.
        /// </summary>
        public static readonly BindableProperty PlaceholderFontAttributesProperty = BindableProperty.Create(
            nameof(PlaceholderFontAttributes), typeof(FontAttributes), typeof(PlaceholderEntry));

        /// <summary>
        /// No default is passed, so the family reads null until one is set.
        /// </summary>
        public static readonly BindableProperty PlaceholderFontFamilyProperty = BindableProperty.Create(
            nameof(PlaceholderFontFamily), typeof(string), typeof(PlaceholderEntry));

        public static readonly BindableProperty PlaceholderFontSizeProperty = BindableProperty.Create(
            nameof(PlaceholderFontSize), typeof(double), typeof(PlaceholderEntry), DefaultPlaceholderFontSize);

        public static readonly BindableProperty PlaceholderTextTransformProperty = BindableProperty.Create(
            nameof(PlaceholderTextTransform), typeof(TextTransform), typeof(PlaceholderEntry));
    }
}
