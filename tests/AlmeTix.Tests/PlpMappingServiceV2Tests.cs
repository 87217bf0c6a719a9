using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Plp;
using Xunit;

namespace AlmeTix.Tests
{
    public class PlpMappingServiceV2Tests
    {
        [Fact]
        public void AnEpmSearchItemBecomesATileWithOneColourPerColourwayInSearchOrder()
        {
            var item = new SearchItem
            {
                ItemNumber = "123-456",
                Title = "Shirt",
                ProductSummary = new ProductSummary { Brand = "Brand" },
                Colourways = new List<Colourway>
                {
                    new Colourway { ItemNumber = "123-457", Colour = "Blue", SearchPosition = 2 },
                    new Colourway { ItemNumber = "123-456", Colour = "Red", SearchPosition = 1 }
                }
            };

            var tile = new PlpMappingServiceV2().MapSearchResultsToPlpItems(new List<SearchItem> { item }, "https://img/", "https://swatch/", "?w=300", true).Single();

            Assert.Equal("Shirt", tile.ProductName);
            Assert.Equal("Brand", tile.Brand);
            Assert.Equal(new[] { "Red", "Blue" }, tile.Colors.Select(c => c.Name));
            Assert.Equal("https://img/123456.jpg?w=300", tile.Colors[0].ImageUrl);
        }
    }
}
