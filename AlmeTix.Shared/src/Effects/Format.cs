using Xamarin.Forms;

namespace AlmeTix.Shared.Effects
{
    /// <summary>
    /// Text for a Label in which the parts between asterisks are shown in AsteriskStyle:
    /// "We offer a *FREE* service" shows FREE in that style, without the asterisks. Either
    /// property may be set first; the label's text is rebuilt whenever one changes.
    /// </summary>
    public static class Format
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.CreateAttached("Text", typeof(string), typeof(Format), null, propertyChanged: OnChanged);

        public static readonly BindableProperty AsteriskStyleProperty =
            BindableProperty.CreateAttached("AsteriskStyle", typeof(Style), typeof(Format), null, propertyChanged: OnChanged);

        public static string GetText(BindableObject view) => (string)view.GetValue(TextProperty);

        public static void SetText(BindableObject view, string value) => view.SetValue(TextProperty, value);

        public static Style GetAsteriskStyle(BindableObject view) => (Style)view.GetValue(AsteriskStyleProperty);

        public static void SetAsteriskStyle(BindableObject view, Style value) => view.SetValue(AsteriskStyleProperty, value);

        private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not Label label)
            {
                return;
            }

            var text = GetText(label);
            if (text == null)
            {
                label.FormattedText = null;
                return;
            }

            var asteriskStyle = GetAsteriskStyle(label);
            var formatted = new FormattedString();
            var parts = text.Split('*');
            for (var i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length == 0)
                {
                    continue;
                }

                // Odd parts stand between a pair of asterisks.
                var span = new Span { Text = parts[i] };
                if (i % 2 == 1 && asteriskStyle != null)
                {
                    span.Style = asteriskStyle;
                }

                formatted.Spans.Add(span);
            }

            label.FormattedText = formatted;
        }
    }
}
