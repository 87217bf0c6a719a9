/*
 * Maps a personalised item's fulfiller code, gift theme, fulfilment type and personalised flag to
 * an edit type of Live, NonLive or None. It also reads the "Y" personalisation flag on bag items
 * and personalised items.
 */
using System;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Extensions
{
    public static class CustomItemTypeExtensions
    {
        public static CustomisedItemEditType CustomItemEditType(this PersonalisedItem personalisedItem)
        {
            // A null item gives a null switch value, which matches no case and falls through to
            // None.
            switch (personalisedItem?.DDFulfiller)
            {
                case "CG":
                    // && binds tighter than ||, so this reads (theme "1" and type "P") or (empty
                    // type, personalised "Y" and theme "1"). For example, theme "1" with type "P"
                    // is Live whatever IsPersonalised holds.
                    if (personalisedItem.PersonalisedGiftTheme == "1" &&
                        personalisedItem.FulfilmentType == "P" || (personalisedItem.FulfilmentType == string.Empty &&
                        personalisedItem.IsPersonalised == "Y" &&
                        personalisedItem.PersonalisedGiftTheme == "1"))
                    {
                        return Enumerations.CustomisedItemEditType.Live;
                    }
                    else if (personalisedItem.PersonalisedGiftTheme == "0" &&
                        (personalisedItem.FulfilmentType == "P" || personalisedItem.FulfilmentType == "F"))
                    {
                        return Enumerations.CustomisedItemEditType.NonLive;
                    }
                    else if (personalisedItem.FulfilmentType == "M")
                    {
                        return Enumerations.CustomisedItemEditType.Live;
                    }

                    // A "CG" item that matches no branch, such as theme "0" with type "M", leaves
                    // the switch and returns None.
                    break;
                case "M":
                    return CustomisedItemEditType.Live;
            }

            return Enumerations.CustomisedItemEditType.None;
        }

        public static bool IsPersonalised(this MobileShoppingBagItem item)
        {
            // The flag is compared ignoring case, so "y" also counts, and a null flag counts as
            // not personalised.
            return item.Personalisation?.Equals("Y", StringComparison.OrdinalIgnoreCase) ?? false;
        }

        public static bool IsPersonalised(this PersonalisedItem item)
        {
            return item.IsPersonalised?.Equals("Y", StringComparison.OrdinalIgnoreCase) ?? false;
        }
    }
}
