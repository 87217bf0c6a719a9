namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// How a premium brand is styled on the product page.
    /// </summary>
    public class PremiumBrandDefinition
    {
        /// <summary>
        /// The brand's key in lower case (e.g. "chanel"); views choose the brand's art by it.
        /// </summary>
        public string Name { get; set; }
    }
}
