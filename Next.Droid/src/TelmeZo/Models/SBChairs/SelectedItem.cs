/*
 * Carries one chosen configuration in full: codes for the item, a linked item and a swatch, plus
 * the chosen style, size, fabric, colour and feet, dimensions, price and delivery details.
 */
namespace TelmeZo.Models.SBChairs
{
    public class SelectedItem
    {
        public string ItemNumber { get; set; }
        public string OptionCode { get; set; }
        public string PublicationCode { get; set; }
        /// <summary>
        /// The Linked and Swatch groups repeat the item number, option code and publication code
        /// pattern for a second item and for the chosen swatch.
        /// </summary>
        public string LinkedItemNumber { get; set; }
        public string LinkedOptionCode { get; set; }
        public string LinkedPublicationCode { get; set; }
        public string SwatchItemNumber { get; set; }
        public string SwatchOptionCode { get; set; }
        public string SwatchPublicationCode { get; set; }
        public string Style { get; set; }
        public string Size { get; set; }
        public string Fabric { get; set; }
        public string Colour { get; set; }
        public string Feet { get; set; }
        public string AltFeet { get; set; }
        public string SizePlural { get; set; }
        /// <summary>
        /// These ids sit beside the text values above, and nothing in this class keeps the two in
        /// step.
        /// </summary>
        public int StyleId { get; set; }
        public int SizeId { get; set; }
        public int SwatchId { get; set; }
        public int FeetId { get; set; }
        public string PageTitle { get; set; }
        public string Title { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int Depth { get; set; }
        public double Price { get; set; }
        public int DeliveryWeeks { get; set; }
        public string DeliveryDesc { get; set; }
        public string SwatchDescription { get; set; }
        public string CurrentUrl { get; set; }
        public string Description { get; set; }
    }
}
