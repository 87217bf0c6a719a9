namespace AlmeTix.Shared.CmsContent.Service
{
    /// <summary>
    /// A request for a CMS page's content.
    /// </summary>
    public class CmsContentRequest
    {
    }
}
