using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Services;
using Xunit;

namespace AlmeTix.Tests
{
    public class PriceFormatterExtensionsTests
    {
        [Fact]
        public void ShortPricesAreWholePoundsAndLongerOnesArePence()
        {
            var formatter = new ClientSessionPriceFormatter(null);
            Assert.Equal(12, formatter.ParsePriceShedPence("12"));
            Assert.Equal(12, formatter.ParsePriceShedPence("1299"));
        }
    }
}
