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
    }
}
