/*
 * Declares sending a named event with read-only data, plus an initialisation flag.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IFacebookService
    {
        void SendEvent(string eventName, IReadOnlyDictionary<string, object> eventData);

        bool IsInitialized { get; }
    }
}
