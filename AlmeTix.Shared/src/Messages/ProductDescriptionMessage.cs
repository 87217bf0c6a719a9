/*
 * Hub message carrying the active product style with an optional sub-style and custom colour, both
 * null when omitted; all three can be replaced through setters.
 */
using TinyMessenger;

using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages
{
    public class ProductDescriptionMessage: ITinyMessage
    {
        public object Sender { get; }
        public ProductStyle ActiveStyle { get; set; }
        public SubStyle ActiveSubStyle { get; set; }
        public CustomColor ActiveCustomColour { get; set; }

        public ProductDescriptionMessage(ProductStyle style, SubStyle substyle=null, CustomColor colour=null)
        {
            ActiveStyle = style;
            ActiveSubStyle = substyle;
            ActiveCustomColour = colour;
        }
    }
}
