/*
 * Two platforms; Android is zero, so a default value reads Android.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum PlatformType
    {
        Android,
        iOS,
    }
}
