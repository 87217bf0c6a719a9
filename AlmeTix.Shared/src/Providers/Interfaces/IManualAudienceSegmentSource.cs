/*
 * Exposes one read-only audience segment string, ManualAudienceSegment.
 */
namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface IManualAudienceSegmentSource
    {
        string ManualAudienceSegment { get; }
    }
}
