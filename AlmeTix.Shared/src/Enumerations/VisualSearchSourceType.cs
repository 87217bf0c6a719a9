/*
 * Unknown is last, so the zero default is Camera.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum VisualSearchSourceType
    {
        Camera,
        Photos,
        Url,
        Unknown,
    }
}
