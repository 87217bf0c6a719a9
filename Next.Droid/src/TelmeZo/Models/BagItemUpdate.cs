/*
 * Pairs an option number with a quantity that may be null.
 */
namespace TelmeZo.Models
{
    public class BagItemUpdate
    {
        public string OptionNumber { get; set; }
        public int? Quantity { get; set; }
    }
}
