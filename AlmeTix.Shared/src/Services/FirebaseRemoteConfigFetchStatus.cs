/*
 * Lists the remote-config fetch outcomes; Unknown is -1, leaving NoFetchYet as the zero default.
 */
namespace AlmeTix.Shared.Services
{
    public enum FirebaseRemoteConfigFetchStatus
    {
        Unknown = -1,
        NoFetchYet = 0,
        Success = 1,
        Failure = 2,
        Throttled = 3
    }
}
