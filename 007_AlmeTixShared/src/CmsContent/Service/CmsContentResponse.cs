namespace AlmeTix.Shared.CmsContent.Service
{
    /// <summary>
    /// The CMS service's answer to a content request.
    /// </summary>
    public class CmsContentResponse
    {
    }
}
