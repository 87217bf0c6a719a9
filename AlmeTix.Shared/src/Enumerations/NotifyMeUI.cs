/*
 * UI states; Default is zero, so the default value is Default.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum NotifyMeUI
    {
        Default,
        WithInvalidEmailError,
        WithSelectSizeError,
        ShownEmail,
        Submitted,
    }
}
