using Android.Widget;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Android.Providers.SupportProviders
{
    /// <summary>
    /// Base of the applicators that style a native text view (label, label as a button): the
    /// providers they share and the padding, given in dips.
    /// </summary>
    public abstract class AndroidTextViewStyleApplicator<TStyle> : ControlStyleApplicator<TextView, TStyle>
        where TStyle : ControlStyle
    {
        protected readonly ITypefaceLoadingProvider _typefaceLoadingProvider;
        protected readonly IPixelDipConverterProvider _pixelDipConverterProvider;
        protected readonly IStringFormatProvider _stringFormatProvider;

        protected AndroidTextViewStyleApplicator(
            IControlStyleProvider controlStyleProvider,
            ITypefaceLoadingProvider typefaceLoadingProvider,
            IPixelDipConverterProvider pixelDipConverterProvider,
            IStringFormatProvider stringFormatProvider) : base(controlStyleProvider)
        {
            _typefaceLoadingProvider = typefaceLoadingProvider;
            _pixelDipConverterProvider = pixelDipConverterProvider;
            _stringFormatProvider = stringFormatProvider;
        }

        protected void SetPadding(TextView textView, Thickness padding)
        {
            textView.SetPadding(
                _pixelDipConverterProvider.GetPixelFromDips((float)padding.Left),
                _pixelDipConverterProvider.GetPixelFromDips((float)padding.Top),
                _pixelDipConverterProvider.GetPixelFromDips((float)padding.Right),
                _pixelDipConverterProvider.GetPixelFromDips((float)padding.Bottom));
        }
    }
}
