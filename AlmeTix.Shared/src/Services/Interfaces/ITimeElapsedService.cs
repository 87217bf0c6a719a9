using System;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Checks to see if a specified time has elapsed.
    /// </summary>
    public interface ITimeElapsedService
    {
        /// <summary>
        /// True once the delay has passed since the timestamp stored under the key.
        /// </summary>
        Task<bool> HasElapsedAsync(string keyName, TimeSpan delay);

        /// <summary>
        /// Records the current time under the key, which starts the elapsed check again.
        /// </summary>
        Task SetTimestampAsync(string keyName);

        /// <summary>
        /// Removes the timestamp stored under the key.
        /// </summary>
        Task ResetTimestampAsync(string keyName);

        /// <summary>
        /// Expiry check for the key measured against the delay; kept as a separate member from
        /// HasElapsedAsync.
        /// </summary>
        Task<bool> HasExpiredAsync(string keyName, TimeSpan delay);
    }
}
