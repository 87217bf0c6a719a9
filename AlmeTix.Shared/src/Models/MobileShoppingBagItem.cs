using System;
using System.Collections.Generic;
using System.Linq;

namespace AlmeTix.Shared.Services.Order
{
    public class MobileShoppingBagItem
    {
        public MobileShoppingBagItem()
        {
        }

        /// <summary>
        /// Copies only the item and option numbers; quantity, price and every other field keep
        /// their defaults.
        /// </summary>
        public MobileShoppingBagItem(BagItem bagItem)
        {
            ItemNumber = bagItem.ItemNumber;
            OptionNo = bagItem.OptionNumber;
        }

        public int ItemID { get; set; }
        public string ItemNumber { get; set; }
        public string OptionNo { get; set; }
        public string SizeDescription { get; set; }
        public string Price { get; set; }
        public string OriginalPrice { get; set; }
        public AlmeTix.Shared.Enumerations.MarkdownType MarkdownType { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Starts as an empty list, while LinkedItems and the field lists below start null.
        /// </summary>
        public List<string> MultibuyDiscountAppliedItems { get; set; } = new List<string>();
        public string StockStatus { get; set; }
        public string StockMessage { get; set; }
        /// <summary>
        /// Same type as the parent, so a bag item can nest its warranty item.
        /// </summary>
        public MobileShoppingBagItem WarrantyItem { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string Image { get; set; }
        public string PublicationCode { get; set; }
        public bool IsSalePrice { get; set; }
        public bool IsMultibuyItem { get; set; }
        public string SpecformMessage { get; set; }
        public bool CanOrder { get; set; }
        public bool CanUpdateSize { get; set; }
        public bool CanUpdateQuantity { get; set; }
        public int MaxQuantity { get; set; }
        public bool CanSaveForLater { get; set; }
        public string Chain { get; set; }
        public string Department { get; set; }
        public string ItemCategory { get; set; }
        public List<MobileShoppingBagItem> LinkedItems { get; set; }
        public string AlternativeDescription { get; set; }
        public bool IsDiscount { get; set; }

        public string PremiumSiteIndicator { get; set; }

        public string Personalisation { get; set; }
        public string DDFulfiller { get; set; }
        public string PersonalisationReference { get; set; }
        public IReadOnlyList<Models.PersonalisedItems.CustomItemField> PersonalisationFields { get; set; }

        public string PersonalisedGiftTheme { get; set; }

        public string EnglishDescription { get; set; }
        public string EnglishSizeDescription { get; set; }

        public string CustomItemReference { get; set; }
        public List<Models.PersonalisedItems.CustomItemField> CustomItemFields { get; set; }
        public string FulfilmentType { get; set; }
        public string CustomItemType { get; set; }

        public bool IsHighRiskItem { get; set; }
        public bool IsGiftCard { get; set; }
        public bool IsFreeGiftItem { get; set; }
        /// <summary>
        /// A free gift the customer turned down; it stays in the bag so it can be added back.
        /// </summary>
        public bool Rejected { get; set; }

        public string CistStoreId { get; set; }
        public string CistStoreName { get; set; }
        public System.DateTimeOffset? CistDate { get; set; }

        public string ItemBrand { get; set; }

        /// <summary>
        /// The price as the bag sends it for display, e.g. for gifts and add-ons.
        /// </summary>
        public string PriceFormatted { get; set; }

        /// <summary>
        /// Set on the first add-on of a bag, which carries the add-ons' header.
        /// </summary>
        public bool IsFirstAddon { get; set; }

        /// <summary>
        /// The card message of a custom item (flowers, gift cards): the value of its custom field
        /// named like "message"; null when it has none.
        /// </summary>
        public string CustomItemPersonalisedMessage =>
            CustomItemFields?.FirstOrDefault(f => f.Field?.IndexOf("message", StringComparison.OrdinalIgnoreCase) >= 0)?.Value;

        /// <summary>
        /// A collect-in-store item is reserved at a store, which the bag names.
        /// </summary>
        public bool IsCistItem => !string.IsNullOrEmpty(CistStoreName);

        /// <summary>
        /// Quantity can be changed when the bag allows it and more than one may be ordered.
        /// </summary>
        public bool CanEditQuantity() => CanUpdateQuantity && MaxQuantity > 1;

        /// <summary>
        /// A collect-in-store item shows where it is reserved instead of the delivery stock
        /// message, e.g. "Collect from Leeds".
        /// </summary>
        public string StockMessageConsideringCollectInStore() =>
            IsCistItem ? $"Collect from {CistStoreName}" : StockMessage;

    }
}
