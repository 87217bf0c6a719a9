namespace AlmeTix.Shared.CmsContent.Context
{
    /// <summary>
    /// The page a CMS module was requested for.
    /// </summary>
    public class CmsContentContext
    {
    }
}
