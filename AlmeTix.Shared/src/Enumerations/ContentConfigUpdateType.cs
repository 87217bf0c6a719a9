/*
 * None is last, so the zero default is SiteMapName, not None.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ContentConfigUpdateType
    {
        SiteMapName,
        SiteMapId,
        BatchId,
        ContentVersion,
        None,
    }
}
