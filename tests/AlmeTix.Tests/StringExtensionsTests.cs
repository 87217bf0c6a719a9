using System;
using AlmeTix.Shared.Extensions;
using Xunit;

namespace AlmeTix.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void Sha256HashIsLowercaseHexAndEmptyForEmptyText()
        {
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", "abc".ConvertToSHA256HexHash());
            Assert.Equal(string.Empty, "".ConvertToSHA256HexHash());
        }

        [Fact]
        public void TrimStartAndTrimEndRemoveOneOccurrenceOfTheText()
        {
            Assert.Equal("/shop/dresses", StringExtensions.TrimStart("//shop/dresses", "/"));
            Assert.Equal("dresses", StringExtensions.TrimStart("dresses", ""));
            Assert.Equal("shop/", StringExtensions.TrimEnd("shop//", "/"));
            Assert.Null(StringExtensions.TrimEnd(null, "/"));
        }

        [Fact]
        public void ThrowIfNullOrWhitespaceThrowsForNullAndBlankText()
        {
            Assert.Equal("itemCode", Assert.Throws<ArgumentNullException>(() => ((string)null).ThrowIfNullOrWhitespace("itemCode")).ParamName);
            Assert.Equal("itemCode", Assert.Throws<ArgumentException>(() => " ".ThrowIfNullOrWhitespace("itemCode")).Message);
            "123-456".ThrowIfNullOrWhitespace("itemCode");
        }
    }
}
