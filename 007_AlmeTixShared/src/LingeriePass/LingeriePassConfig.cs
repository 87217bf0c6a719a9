namespace AlmeTix.Shared.LingeriePass
{
    /// <summary>
    /// Lingerie pass settings from the app configuration.
    /// </summary>
    public class LingeriePassConfig
    {
    }
}
