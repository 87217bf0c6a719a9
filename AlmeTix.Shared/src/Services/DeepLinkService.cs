using System;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Holds a deep link that arrives before the app can show it and hands it on once the app
    /// confirms it is ready (its home screen has loaded or it has resumed). Only the latest
    /// waiting link is kept; empty links are ignored.
    /// </summary>
    public class DeepLinkService : IDeepLinkService
    {
        private readonly object _lock = new object();
        private bool _isReady;
        private Action _pendingCompletion;

        public void ProcessDeepLink(string url, Action completionHandler)
        {
            if (string.IsNullOrWhiteSpace(url) || completionHandler == null)
            {
                return;
            }

            lock (_lock)
            {
                if (!_isReady)
                {
                    _pendingCompletion = completionHandler;
                    return;
                }
            }

            completionHandler();
        }

        public void ProcessInAppDeepLink(string url, Action completionHandler) => ProcessDeepLink(url, completionHandler);

        public void ConfirmIfDeepLinkReady()
        {
            Action pending;
            lock (_lock)
            {
                _isReady = true;
                pending = _pendingCompletion;
                _pendingCompletion = null;
            }

            pending?.Invoke();
        }

        public bool IsBranchDeepLink(string url)
        {
            // Branch links are served from the app's *.app.link and *.test-app.link hosts.
            return Uri.TryCreate(url, UriKind.Absolute, out var uri)
                && uri.Host.EndsWith("app.link", StringComparison.OrdinalIgnoreCase);
        }
    }
}
