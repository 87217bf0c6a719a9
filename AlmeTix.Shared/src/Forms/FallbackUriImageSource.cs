/*
 * An image source that only stores two bindable URIs, a primary one and a fallback. XAML can give
 * either one as a string, which UriTypeConverter turns into a Uri.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Forms
{
    public class FallbackUriImageSource : ImageSource
    {
        /// <summary>
        /// Both properties register under their CLR names and default to null, so an unset source
        /// reports no URI.
        /// </summary>
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create("Uri", typeof(Uri), typeof(FallbackUriImageSource), default(Uri));

        public static readonly BindableProperty FallbackUriProperty =
            BindableProperty.Create("FallbackUri", typeof(Uri), typeof(FallbackUriImageSource), default(Uri));


        [TypeConverter(typeof(Xamarin.Forms.UriTypeConverter))]
        public Uri Uri
        {
            get { return (Uri)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        [TypeConverter(typeof(Xamarin.Forms.UriTypeConverter))]
        public Uri FallbackUri
        {
            get { return (Uri)GetValue(FallbackUriProperty); }
            set { SetValue(FallbackUriProperty, value); }
        }
    }
}
