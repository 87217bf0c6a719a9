/*
 * Fixed sizes for the help bubble arrow: width 32, height 16, offset 24, and a margin of 8 on the
 * left and right with 0 above and below.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public static class HelpBubbleConstants
    {
        public const double ArrowWidth = 32;
        public const double ArrowHeight = 16;
        public const double ArrowOffset = 24;
        public static readonly Thickness ArrowMargin = new Thickness(8, 0);
    }
}
