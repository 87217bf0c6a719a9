/*
 * Gives three header logo positions; Left is the default zero value.
 */
namespace AlmeTix.Shared.Models.Styles
{
    public enum AppHeaderLogoAlignment
    {
        Left,
        Center,
        Right
    }
}
