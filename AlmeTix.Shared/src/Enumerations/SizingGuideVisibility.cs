/*
 * Which sizing guide shows; ShowLegacy is zero, the default.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum SizingGuideVisibility
    {
        ShowLegacy,
        ShowNewDesign,
        ShowBoth,
        ShowNone,
    }
}
