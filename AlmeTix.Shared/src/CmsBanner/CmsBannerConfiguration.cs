namespace AlmeTix.Shared.CmsBanner
{
    /// <summary>
    /// The CMS banner placements configured for the app.
    /// </summary>
    public class CmsBannerConfiguration
    {
    }
}
