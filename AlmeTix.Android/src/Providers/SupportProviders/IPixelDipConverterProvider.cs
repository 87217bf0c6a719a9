namespace AlmeTix.Android.Providers.SupportProviders
{
    /// <summary>
    /// Converts between device-independent pixels and screen pixels at the display's density.
    /// </summary>
    public interface IPixelDipConverterProvider
    {
        int GetDipsFromPixel(float pixels);

        int GetPixelFromDips(float dips);

        float GetDipsFromPixelFloat(float pixels);

        float GetPixelFromDipsFloat(float dips);
    }
}
