using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Services.Order;
using NorvaVio.Shared.Services;
using Xunit;

namespace AlmeTix.Tests
{
    public class ProductTitleServiceTests
    {
        [Fact]
        public void BagTitlePrefersTheAlternativeDescriptionAndNeverGivesNull()
        {
            var titles = new ProductTitleService(null, null, null);
            Assert.Equal("Linen Shirt (Navy)", titles.GetBagItemTitle(new MobileShoppingBagItem { Description = "Linen Shirt", AlternativeDescription = "Linen Shirt (Navy)" }));
            Assert.Equal("Linen Shirt", titles.GetBagItemTitle(new MobileShoppingBagItem { Description = "Linen Shirt", AlternativeDescription = "" }));
            Assert.Equal(string.Empty, titles.GetBagItemTitle(null));
            Assert.Equal(string.Empty, titles.GetFavouriteItemTitle(new ShoppingListItem()));
        }
    }
}
