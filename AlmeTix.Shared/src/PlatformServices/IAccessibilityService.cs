/*
 * Reports whether the platform screen reader is on.
 */
namespace AlmeTix.Shared.PlatformServices
{
    public interface IAccessibilityService
    {
        bool IsScreenReaderEnabled { get; }
    }
}
