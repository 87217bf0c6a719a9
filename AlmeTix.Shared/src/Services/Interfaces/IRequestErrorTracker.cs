/*
 * Contract with a single call for recording that a request failed.
 */
namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IRequestErrorTracker
    {
        void SetFailedRequest();
    }
}
