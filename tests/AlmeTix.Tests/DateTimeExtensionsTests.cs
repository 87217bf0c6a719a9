using System;
using System.Globalization;
using AlmeTix.Shared.Extensions;
using Xunit;

namespace AlmeTix.Tests
{
    public class DateTimeExtensionsTests
    {
        [Fact]
        public void OrdinalDayKeepsTheLeadingZeroAndGivesThForElevenToThirteen()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                Assert.Equal("01st March 2024", new DateTime(2024, 3, 1).ToStringWithOrdinalDay());
                Assert.Equal("22nd March 2024", new DateTime(2024, 3, 22).ToStringWithOrdinalDay());
                Assert.Equal("03rd March 2024", new DateTime(2024, 3, 3).ToStringWithOrdinalDay());
                Assert.Equal("12th March 2024", new DateTime(2024, 3, 12).ToStringWithOrdinalDay());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
