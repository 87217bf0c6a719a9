namespace AlmeTix.Shared.CmsContent.Module
{
    /// <summary>
    /// One item (teaser, picture, video or external content) of a CMS module.
    /// </summary>
    public class CmsModuleItem
    {
    }
}
