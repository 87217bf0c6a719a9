/*
 * Extends the single-line Entry with bindable placeholder font attributes, family, size and case
 * transform, matching the editor control but without line spacing. Each CLR property wraps
 * GetValue and SetValue on its static BindableProperty, so XAML bindings, styles and code
 * assignments all read and write the same stored value.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class PlaceholderEntry : Entry
    {
        /// <summary>
        /// The PlaceholderFontSize getter returns -1 until a size is set or bound.
        /// </summary>
        private const double DefaultPlaceholderFontSize = -1;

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

        public static readonly BindableProperty PlaceholderFontAttributesProperty = BindableProperty.Create(
            nameof(PlaceholderFontAttributes), typeof(FontAttributes), typeof(PlaceholderEntry));

        public static readonly BindableProperty PlaceholderFontFamilyProperty = BindableProperty.Create(
            nameof(PlaceholderFontFamily), typeof(string), typeof(PlaceholderEntry));

        public static readonly BindableProperty PlaceholderFontSizeProperty = BindableProperty.Create(
            nameof(PlaceholderFontSize), typeof(double), typeof(PlaceholderEntry), DefaultPlaceholderFontSize);

        /// <summary>
        /// No default is passed, so the transform starts at the enum's zero value,
        /// TextTransform.None, until set.
        /// </summary>
        public static readonly BindableProperty PlaceholderTextTransformProperty = BindableProperty.Create(
            nameof(PlaceholderTextTransform), typeof(TextTransform), typeof(PlaceholderEntry));
    }
}
