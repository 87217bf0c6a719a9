using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Pdp;
using Xunit;

namespace AlmeTix.Tests
{
    public class ImageCarouselTests
    {
        [Fact]
        public void AnIndicatorViewGivenToTheCarouselGetsADotAnImageAndShowsThePositionInFull()
        {
            var indicator = new ImageCarouselIndicatorView();
            var carousel = new ImageCarousel
            {
                ItemsSource = new[] { new ImageCarouselItem("a.jpg", null, null, null), new ImageCarouselItem("b.jpg", null, null, null) },
                Position = 1,
            };

            carousel.IndicatorView = indicator;

            Assert.Equal(2, indicator.Children.Count);
            Assert.Equal(1, indicator.Position);
            Assert.Equal(0.4, indicator.Children[0].Opacity);
            Assert.Equal(1, indicator.Children[1].Opacity);
        }
    }
}
