using AlmeTix.Shared.CmsContent.Service;

namespace AlmeTix.Shared.CmsContent.Context
{
    /// <summary>
    /// The page a CMS module was requested for.
    /// </summary>
    public class CmsContentContext
    {
        public CmsContentContext(CmsContentSource source, CmsContentRequestSource requestSource)
        {
            Source = source;
            RequestSource = requestSource;
        }

        public CmsContentSource Source { get; }

        public CmsContentRequestSource RequestSource { get; }
    }
}
