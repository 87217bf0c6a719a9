using System;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// Builds the web and image addresses the screens show: the site root used when no app
    /// configuration gives one, and the image of a product, a bag item or a favourite.
    /// </summary>
    public static class UrlHelper
    {
        public static string WebUrlRoot => "https://www.retailer.example";

        /// <summary>
        /// The main product image for an item code that has its dashes removed.
        /// </summary>
        public static string GetLeadImageUrl(IAppValueProvider valueProvider, string itemCode) =>
            valueProvider.ProductBaseImageUrl + itemCode + ".jpg";

        /// <summary>
        /// Sofa images carry their own address; any other item shows its thumbnail. Null without an item.
        /// </summary>
        public static string GetBagItemImageUrl(IAppValueProvider valueProvider, MobileShoppingBagItem bagItem)
        {
            if (bagItem == null)
                return null;
            return (bagItem.Image?.Contains("SofaContent", StringComparison.OrdinalIgnoreCase) ?? false)
                ? bagItem.Image
                : valueProvider.ProductThumbBaseImageUrl + bagItem.ItemNumber + ".jpg";
        }

        public static string GetShoppingListItemImageUrl(IAppValueProvider valueProvider, ShoppingListItem item, bool isAkamaiImageryEnabled)
        {
            if (string.IsNullOrEmpty(item?.ItemNumber))
                return null;
            return Ioc.Default.GetRequiredService<IStringFormatProvider>()
                .FormatShoppingListItemImageUrl(valueProvider, item.ItemNumber.Replace("-", ""), isAkamaiImageryEnabled);
        }
    }
}
