using System;
using System.Drawing;
using AlmeTix.Shared.Providers.SupportProviders;
using Xunit;

namespace AlmeTix.Tests
{
    public class ImageMapProviderTests
    {
        [Fact]
        public void TapIsTestedAgainstAreasScaledToTheImageWidth()
        {
            var provider = new ImageMapProvider();
            var image = new Rectangle(0, 0, 500, 400);
            var rect = Tuple.Create("rect", "100,100,300,300");
            var poly = Tuple.Create("poly", "600,0,1000,0,1000,400");

            Assert.True(provider.WasAnyHotspotTapped(new Point(120, 120), image, rect, 1000));
            Assert.False(provider.WasAnyHotspotTapped(new Point(200, 200), image, rect, 1000));
            Assert.True(provider.WasAnyHotspotTapped(new Point(480, 50), image, poly, 1000));
            Assert.False(provider.WasAnyHotspotTapped(new Point(320, 150), image, poly, 1000));
        }
    }
}
