namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A department's landing page as the catalogue service returns it.
    /// </summary>
    public class Homepage
    {
    }
}
