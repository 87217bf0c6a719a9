/*
 * None is zero, so a default value forces no orientation.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ForceOrientation
    {
        None,
        ForcePortrait,
        ForcePortraitPhoneOnly
    }
}
