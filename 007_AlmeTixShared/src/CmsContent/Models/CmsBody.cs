namespace AlmeTix.Shared.CmsContent.Models
{
    /// <summary>
    /// The body of a CMS page: its items.
    /// </summary>
    public class CmsBody
    {
    }
}
