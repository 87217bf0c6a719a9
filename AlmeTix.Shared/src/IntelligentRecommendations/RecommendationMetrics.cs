/*
 * Supplies recommendation sizes from the app value provider taken from the default service
 * container. The four heights and widths are read again on every access, while ImageRatio is
 * computed once in the constructor.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public class RecommendationMetrics : IRecommendationMetrics
    {
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        public int RibbonHeight => _valueProvider.GetIntelRecsRibbonHeight();
        public int CellHeight => _valueProvider.GetIntelRecsCellHeight();
        public int ImageHeight => _valueProvider.GetIntelRecsImageHeight();
        public int ImageWidth => _valueProvider.GetIntelRecsImageWidth();
        public AspectRatio ImageRatio { get; }

        public RecommendationMetrics()
        {
            // Height comes from the image width and the configured ratio: for example, width 150
            // with ratio 1.5 gives a height of 100. Both sides are kept at 1 or more.
            var aspectHeight = System.Math.Max(ImageWidth / _valueProvider.ImageAspectRatio, 1d);
            var aspectWidth = System.Math.Max(ImageWidth, 1);

            ImageRatio = new AspectRatio(aspectWidth, aspectHeight);
        }
    }
}
