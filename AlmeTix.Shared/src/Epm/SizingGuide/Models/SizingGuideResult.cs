namespace AlmeTix.Shared.Epm.SizingGuide.Models
{
    /// <summary>
    /// An item's sizing guide as the EPM sizing guide service returns it.
    /// </summary>
    public class SizingGuideResult
    {
    }
}
