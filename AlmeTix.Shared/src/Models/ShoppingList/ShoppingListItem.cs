using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace AlmeTix.Shared.Models.ShoppingList
{
    /// <summary>
    /// One item of a customer's shopping list (favourites), with the size chosen for it. An option
    /// code of "-1" marks an item saved without a size.
    /// </summary>
    public class ShoppingListItem
    {
        public ShoppingListItem()
        {
        }

        public ShoppingListItem(string itemNumber, string optionCode, string itemDescription, string imageUrl, string price, string optionName,
            string brand = null, string productName = null, string tpStyleDescription = null, string tpSearchDescription = null,
            string legalWarning = null, string department = null, IDictionary<string, object> additionalAnalyticsAttributes = null, string originalPrice = null)
        {
            ItemNumber = itemNumber;
            OptionCode = optionCode;
            ItemDescription = itemDescription;
            ImageUrl = imageUrl;
            Price = price;
            OptionName = optionName;
            Brand = brand;
            ProductName = productName;
            TPStyleDescription = tpStyleDescription;
            TPSearchDescription = tpSearchDescription;
            LegalWarning = legalWarning;
            Department = department;
            AdditionalAnalyticsAttributes = additionalAnalyticsAttributes;
            OriginalPrice = originalPrice;
        }

        public int ListId { get; set; }
        public string ItemNumber { get; set; }
        public string LinkedItemNumber { get; set; }
        public string OptionCode { get; set; }
        public string OptionName { get; set; }
        public string ItemDescription { get; set; }
        public string ImageUrl { get; set; }
        public string Price { get; set; }
        public string OriginalPrice { get; set; }
        public string Brand { get; set; }
        public string ProductName { get; set; }
        public string TPStyleDescription { get; set; }
        public string TPSearchDescription { get; set; }
        public string Department { get; set; }
        public string LegalWarning { get; set; }

        /// <summary>
        /// Extra analytics values sent with the add-to-favourites event; they win over the defaults.
        /// </summary>
        [JsonIgnore]
        public IDictionary<string, object> AdditionalAnalyticsAttributes { get; set; }

        /// <summary>
        /// Loads the item's sizes and keeps the one chosen on the favourites page.
        /// </summary>
        [JsonIgnore]
        public ItemOptionsLoader OptionsLoader { get; } = new ItemOptionsLoader();

        public bool HasSelectedOption() => OptionsLoader.ItemOptionInfo?.SelectedOption != null;

        /// <summary>
        /// The chosen size's option number, else the one saved with the item.
        /// </summary>
        public string SelectedOptionCode() => OptionsLoader.ItemOptionInfo?.SelectedOption?.OptionNumber ?? OptionCode;

        public string SelectedOptionDescription() => OptionsLoader.ItemOptionInfo?.SelectedOption?.Name ?? OptionName;

        // The position of the selected size among the item's sizes, -1 when none is selected.
        public int SelectedOptionIndex() => OptionsLoader.Sizes.IndexOf(OptionsLoader.ItemOptionInfo?.SelectedOption);

        // The selected size's price, else the price the item was saved with.
        public string GetPrice() => OptionsLoader.ItemOptionInfo?.SelectedOption?.FormattedPrice ?? Price;

        /// <summary>
        /// The price as a number for analytics: "£12.50" gives 12.5, and 0 when it has no number.
        /// </summary>
        public double GetAnalyticsPrice()
        {
            var number = new string(Price?.Where(c => char.IsDigit(c) || c == '.').ToArray());
            return double.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }
    }
}
