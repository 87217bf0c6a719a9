namespace AlmeTix.Shared.CmsContent.Context
{
    /// <summary>
    /// What asked for CMS content; a Component is CMS content embedded in a native screen.
    /// </summary>
    public enum CmsContentRequestSource
    {
        Component
    }
}
