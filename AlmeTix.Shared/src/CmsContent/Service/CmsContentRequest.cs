namespace AlmeTix.Shared.CmsContent.Service
{
    /// <summary>
    /// A request for a CMS page's content, for the user's audience segments (MasId, '|'-joined).
    /// </summary>
    public class CmsContentRequest
    {
        public string PageId { get; set; }
        public string MasId { get; set; }
    }
}
