/*
 * Corner that a help bubble's arrow sits at; TopLeft is the default.
 */
namespace AlmeTix.Shared.Controls
{
    public enum HelpBubbleArrowPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
