namespace AlmeTix.Shared.CmsBanner
{
    /// <summary>
    /// A page that can show a CMS banner.
    /// </summary>
    public interface ICmsBannerContext
    {
    }
}
