/*
 * Gives two sides for the header notifications icon; Left is the default zero.
 */
namespace AlmeTix.Shared.Models.Styles
{
    public enum AppHeaderNotificationsIconAlignment
    {
        Left,
        Right
    }
}
