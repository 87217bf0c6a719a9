/*
 * Declares deep-link handling for external and in-app URLs with completion callbacks, a readiness
 * check and Branch link detection.
 */
using System;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IDeepLinkService
    {
        void ProcessDeepLink(string url, Action completionHandler);
        void ProcessInAppDeepLink(string url, Action completionHandler);
        void ConfirmIfDeepLinkReady();
        bool IsBranchDeepLink(string url);
    }
}
