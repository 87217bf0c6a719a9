namespace AlmeTix.Shared.CmsContent.Module
{
    public class CmsModuleItem
    {
    }
}
