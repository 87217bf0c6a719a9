namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A logo shown on a product page (brand or certification), as an image with its description.
    /// </summary>
    public class Logo
    {
        public string Img { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// A legal warning shown on a product page as an image with its text.
    /// </summary>
    public class LegalWarningLogo
    {
        public string Img { get; set; }
        public string Description { get; set; }
    }
}
