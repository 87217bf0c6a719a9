namespace TelmeZo.Services.Interfaces
{
    /// <summary>
    /// The device's locale: ISO codes and display names of its country and language.
    /// </summary>
    public interface ILocale
    {
        string CountryCode { get; }
        string Country { get; }
        string LanguageCode { get; }
        string Language { get; }
    }
}
