namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// What is selected on a product page.
    /// </summary>
    public class PdpSelection
    {
    }
}
