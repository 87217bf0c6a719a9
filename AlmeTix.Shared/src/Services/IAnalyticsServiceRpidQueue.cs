/*
 * Declares sending one Firebase analytics event as category, parameter and value strings.
 */
namespace AlmeTix.Shared.Services
{
    public interface IAnalyticsServiceRpidQueue
    {
        void SendEventToFirebase(string eventCategory, string eventParameter, string eventValue);
    }
}
