/*
 * Declares Firebase Remote Config access: InitAsync takes a debug minimum fetch interval, and
 * LastFetchStatus reports the latest fetch outcome. GetBool is nullable, so an absent value can
 * differ from false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IFirebaseRemoteConfigService
    {        
        Task InitAsync(int debugMinimumFetchInterval);
        
        Task FetchAsync();

        FirebaseRemoteConfigFetchStatus LastFetchStatus { get; }

        IReadOnlyList<string> PrefixedKeys(string prefix);

        bool? GetBool(string key);

        string GetString(string key);
    }
}
