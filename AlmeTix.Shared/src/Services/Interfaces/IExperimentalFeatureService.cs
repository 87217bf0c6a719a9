/*
 * Declares experiment collections. Init and Reset manage state, and FetchTask exposes a task
 * callers can await. Each override pairs an experiment name with a bool predicate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IExperimentalFeatureService
    {
        Task<IReadOnlyList<string>> GetActiveCollectionsAsync();

        string GetValue(string collectionKey);

        void RegisterExperimentActivationOverride(string experiment, Func<bool> predicate);

        void Init();

        void Reset();

        Task FetchTask { get; }
    }
}
