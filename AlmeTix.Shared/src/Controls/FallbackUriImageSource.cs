/*
 * Holds a primary image address and a fallback address as two bindable strings, both defaulting to
 * null and bound one-way. The class does no loading or validation of its own; it only carries the
 * two values for whatever renders the source.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class FallbackUriImageSource : ImageSource
    {
        /// <summary>
        /// A plain string rather than a System.Uri, so any text is accepted as it is.
        /// </summary>
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(propertyName: nameof(Uri), 
                returnType: typeof(string), 
                declaringType: typeof(FallbackUriImageSource), 
                defaultValue: default(string), 
                defaultBindingMode: BindingMode.OneWay);

        public string Uri
        {
            get => (string)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        public static readonly BindableProperty FallbackUriProperty =
            BindableProperty.Create(propertyName: nameof(FallbackUri),
                returnType: typeof(string),
                declaringType: typeof(FallbackUriImageSource),
                defaultValue: default(string),
                defaultBindingMode: BindingMode.OneWay);

        public string FallbackUri
        {
            get => (string)GetValue(FallbackUriProperty);
            set => SetValue(FallbackUriProperty, value);
        }
    }
}
