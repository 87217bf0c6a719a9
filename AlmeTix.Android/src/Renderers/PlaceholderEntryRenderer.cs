/*
 * Styles the placeholder of a PlaceholderEntry with its own font family, size, attributes and text
 * transform by building a spannable hint. This runs when an element is attached and again on every
 * property change of the element.
 */
using Android.Content;
using Android.Text;
using Android.Text.Style;
using AlmeTix.Android.Extensions;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PlaceholderEntry), typeof(AlmeTix.Android.Renderers.PlaceholderEntryRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class PlaceholderEntryRenderer : EntryRenderer
    {
        public PlaceholderEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            
            if (e.NewElement is PlaceholderEntry element)
            {
                UpdatePlaceholderFont(element);    
            }
        }
        
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Element is PlaceholderEntry element)
            {
                UpdatePlaceholderFont(element);    
            }
        }
        
        private void UpdatePlaceholderFont(PlaceholderEntry element)
        {
            // Only holds the resolved font. An empty PlaceholderFontFamily uses FontFamily, and a
            // negative PlaceholderFontSize uses FontSize, with either size truncated to a whole
            // number.
            var font = new Entry
            {
                FontFamily = string.IsNullOrEmpty(element.PlaceholderFontFamily) ? element.FontFamily : element.PlaceholderFontFamily,
                FontSize = element.PlaceholderFontSize < 0 ? (int)element.FontSize : (int)element.PlaceholderFontSize,
                FontAttributes = element.PlaceholderFontAttributes
            };
            
            var placeholderText = element.Placeholder?.Transform(element.PlaceholderTextTransform);
            // With no placeholder the method returns early and leaves the hint as it was, so an
            // earlier styled hint stays.
            if (placeholderText == null)
            {
                return;
            }

            var placeholder = new SpannableString(placeholderText);
            // The size span is in dp because its dip flag is true, and both spans cover the whole
            // string.
            placeholder?.SetSpan(new AbsoluteSizeSpan((int)font.FontSize, true), 0, placeholder.Length(), SpanTypes.ExclusiveExclusive);
            var typefaceSpan = new CustomTypefaceSpan(font.ToTypeface());
            placeholder?.SetSpan(typefaceSpan, 0, placeholder.Length(), SpanTypes.ExclusiveExclusive);
            
            // HintFormatted replaces the hint the base renderer set from Placeholder.
            Control.HintFormatted = placeholder;
        }
    }
}
