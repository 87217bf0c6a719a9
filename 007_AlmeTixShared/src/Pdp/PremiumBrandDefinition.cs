namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// How a premium brand is styled on the product page.
    /// </summary>
    public class PremiumBrandDefinition
    {
    }
}
