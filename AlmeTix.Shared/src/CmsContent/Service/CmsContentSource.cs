namespace AlmeTix.Shared.CmsContent.Service
{
    /// <summary>
    /// The CMS page content is asked for, by page id ("root" for the home page).
    /// </summary>
    public class CmsContentSource
    {
        public CmsContentSource(string pageId)
        {
            PageId = pageId;
        }

        public string PageId { get; }
    }
}
