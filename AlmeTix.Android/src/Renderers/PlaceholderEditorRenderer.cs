/*
 * Styles the placeholder of a PlaceholderEditor with its own font family, size, attributes and
 * text transform. It also applies the element's LineSpacing to the native EditText. Both are
 * applied when an element is attached. After that the placeholder is rebuilt on every property
 * change, and line spacing only when LineSpacing changes.
 */
using Android.Content;
using Android.Text;
using Android.Text.Style;
using AlmeTix.Android.Extensions;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PlaceholderEditor), typeof(AlmeTix.Android.Renderers.PlaceholderEditorRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class PlaceholderEditorRenderer : EditorRenderer
    {
        public PlaceholderEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is PlaceholderEditor element)
            {
                UpdatePlaceholderFont(element);
                UpdateLineSpacing(element);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Any property change rebuilds the hint, since the font, text and transform properties
            // all feed into it.
            if (Element is PlaceholderEditor element)
            {
                UpdatePlaceholderFont(element);
                if (e.PropertyName == PlaceholderEditor.LineSpacingProperty.PropertyName)
                {
                    UpdateLineSpacing(element);
                }
            }
        }

        private void UpdateLineSpacing(PlaceholderEditor element)
        {
            // Extra pixels added to each line, with the normal height multiplier of 1.
            Control?.SetLineSpacing(
                (float)element.LineSpacing,
                1f);
        }
        
        private void UpdatePlaceholderFont(PlaceholderEditor element)
        {
            // A temporary Editor only holds the resolved font for the ToTypeface extension. An
            // empty PlaceholderFontFamily falls back to FontFamily, and a negative
            // PlaceholderFontSize falls back to FontSize, truncated: -1 with FontSize 14.6 gives
            // 14.
            var font = new Editor
            {
                FontFamily = string.IsNullOrEmpty(element.PlaceholderFontFamily) ? element.FontFamily : element.PlaceholderFontFamily,
                FontSize = element.PlaceholderFontSize < 0 ? (int)element.FontSize : (int)element.PlaceholderFontSize,
                FontAttributes = element.PlaceholderFontAttributes
            };

            var placeholder = new SpannableString(element.Placeholder.Transform(element.PlaceholderTextTransform));
            // The size is in dp because the dip flag is true; both spans cover the whole text.
            placeholder.SetSpan(new AbsoluteSizeSpan((int)font.FontSize, true), 0, placeholder.Length(), SpanTypes.ExclusiveExclusive);
            var typefaceSpan = new CustomTypefaceSpan(font.ToTypeface());
            placeholder.SetSpan(typefaceSpan, 0, placeholder.Length(), SpanTypes.ExclusiveExclusive);
            // Replaces the plain hint set by the base renderer.
            Control.HintFormatted = placeholder;
        }
    }
}
