/*
 * Gives integer sizes for a recommendation ribbon, its cells and its images, together with the
 * image aspect ratio.
 */
using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public interface IRecommendationMetrics
    {
        int RibbonHeight { get; }
        int CellHeight { get; }
        int ImageHeight { get; }
        int ImageWidth { get; }
        AspectRatio ImageRatio { get; }
    }
}
