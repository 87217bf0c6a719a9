/*
 * Personalised item details kept as strings, including the flag and the price. An instance is
 * created empty or by copying from a personalisation portal launch message.
 */
using AlmeTix.Shared.Messages.Personalisation;

namespace AlmeTix.Shared.Models.PersonalisedItems
{
    public class PersonalisedItem
    {
        public string ItemNumber { get; set; }
        public string OptionNumber { get; set; }
        public string Chain { get; set; }

        public string IsPersonalised { get; set; }
        public string PersonalisedGiftTheme { get; set; }

        public string DDFulfiller { get; set; }

        public string ItemPrice { get; set; }

        public string ItemDescription { get; set; }

        public string FulfilmentType { get; set; }


        /// <summary>
        /// Copies nine fields one by one with no conversion, so msg must not be null, and any field
        /// added later needs a line here too.
        /// </summary>
        public PersonalisedItem(LaunchPersonalisationPortalMessage msg)
        {
            ItemNumber = msg.ItemNumber;
            OptionNumber = msg.OptionNumber;
            ItemPrice = msg.ItemPrice;
            Chain = msg.Chain;
            IsPersonalised = msg.IsPersonalised;
            PersonalisedGiftTheme = msg.PersonalisedGiftTheme;
            DDFulfiller = msg.DDFulfiller;
            ItemDescription = msg.ItemDescription;
            FulfilmentType = msg.FulfilmentType;

        }

        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public PersonalisedItem()
        {
        }
    }
}
