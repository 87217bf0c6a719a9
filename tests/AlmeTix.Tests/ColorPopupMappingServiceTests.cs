using System.Collections.Generic;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;
using NorvaVio.Shared.Providers;
using TelmeZo.Models;
using Xunit;

namespace AlmeTix.Tests
{
    public class ColorPopupMappingServiceTests
    {
        [Fact]
        public void MapsEachColourToAnOptionWithItsThumbnailAndWasPrice()
        {
            var valueProvider = new AppValueProvider(null);
            var service = new ColorPopupMappingService(valueProvider, new ClientSession());
            var navy = new CustomColor { Colour = "Navy", RawItemNumber = "123456", ItemNumber = "123-456", ImageUrl = "navy.jpg", IsInStock = true, IsDiscounted = true, WasPrice = "£30", PriceHistory = new List<PriceHistory> { new PriceHistory() } };
            var red = new CustomColor { Colour = "Red", RawItemNumber = "654321", WasPrice = "£30" };

            var options = service.MapCustomColorItemViewModelToProductColorPopupOption(new[] { new CustomColorItemViewModel(navy, true), new CustomColorItemViewModel(red) });

            Assert.Equal(new[] { "Navy", "Red" }, new[] { options[0].Color, options[1].Color });
            Assert.Equal(valueProvider.ProductThumbBaseImageUrl + "123456.jpg", options[0].ImageUrl);
            Assert.Equal("navy.jpg", options[0].FallbackImageUrl);
            Assert.True(options[0].IsSelected && options[0].InStock);
            Assert.Equal("£30", options[0].WasPrice);
            Assert.Equal(string.Empty, options[1].WasPrice);
            Assert.False(options[0].IsBrandedMarkdownItem);
        }
    }
}
