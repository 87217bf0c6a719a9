/*
 * Hub message carrying an item number and an option number taken from a URL for the bag; both are
 * stored as passed, with no checks.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class AddItemFromUrlToBagMessage : ITinyMessage
    {
        public object Sender { get; }
        public string ItemNumber { get; set; }
        public string OptionNumber { get; set; }

        public AddItemFromUrlToBagMessage(string itemNumber, string optionNumber)
        {
            ItemNumber = itemNumber;
            OptionNumber = optionNumber;
        }
    }
}
