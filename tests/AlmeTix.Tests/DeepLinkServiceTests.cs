using AlmeTix.Shared.Services;
using Xunit;

namespace AlmeTix.Tests
{
    public class DeepLinkServiceTests
    {
        [Fact]
        public void DeepLinkWaitsUntilTheAppIsReady()
        {
            var service = new DeepLinkService();
            var opened = 0;

            service.ProcessDeepLink("https://example.com/shop/women", () => opened++);
            Assert.Equal(0, opened);

            service.ConfirmIfDeepLinkReady();
            service.ProcessDeepLink("", () => opened++);
            service.ProcessDeepLink("https://example.com/shop/men", () => opened++);
            Assert.Equal(2, opened);
        }
    }
}
