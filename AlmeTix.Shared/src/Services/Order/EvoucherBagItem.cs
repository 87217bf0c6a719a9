using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Services.Order
{
    /// <summary>
    /// An e-voucher added to the bag, with who it goes to.
    /// </summary>
    public class EvoucherBagItem
    {
        public EvoucherBagItem(string id, string optionNumber, EvoucherRecipientDetails recipientDetails)
        {
            Id = id;
            OptionNumber = optionNumber;
            RecipientDetails = recipientDetails;
        }

        public string Id { get; }
        public string OptionNumber { get; }
        public EvoucherRecipientDetails RecipientDetails { get; }
    }
}
