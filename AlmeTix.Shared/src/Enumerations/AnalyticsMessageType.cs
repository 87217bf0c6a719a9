/*
 * Kinds of analytics message: screen name, event or user property.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum AnalyticsMessageType
    {
        TrackScreenName,
        TrackEvent,
        TrackUserProperty,
    }
}
