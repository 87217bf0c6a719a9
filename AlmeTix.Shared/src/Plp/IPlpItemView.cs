/*
 * Describes an item view's layout inputs, which IPlpItemViewSizeCache.GetSizeForWidth receives
 * alongside a width.
 */
using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpItemView
    {
        Thickness Padding { get; }
        AspectRatio ImageAspectRatio { get; }
        double DescriptionHeight { get; }
        double ControlsHeight { get; }
        PlpItemViewLayout ItemViewLayout { get; }
    }
}
