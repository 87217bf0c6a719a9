using AlmeTix.Shared.Plp;
using NorvaVio.Shared.Plp;
using Xamarin.Forms;
using Xunit;

namespace AlmeTix.Tests
{
    public class CurrentPriceColorConverterTests
    {
        [Fact]
        public void ABrandedMarkdownWinsOverOtherReductionsAndFullPriceKeepsTheDefault()
        {
            var converter = new CurrentPriceColorConverter { BrandedMarkdownColor = Color.Purple, DiscountedColor = Color.Red, DefaultColor = Color.Black };

            Assert.Equal(Color.Purple, converter.Convert(new PlpItemColor { IsBrandedMarkdownItem = true, IsDiscountedItem = true }, typeof(Color), null, null));
            Assert.Equal(Color.Red, converter.Convert(new PlpItemColor { IsFurtherReductions = true }, typeof(Color), null, null));
            Assert.Equal(Color.Black, converter.Convert(new PlpItemColor(), typeof(Color), null, null));
        }
    }
}
