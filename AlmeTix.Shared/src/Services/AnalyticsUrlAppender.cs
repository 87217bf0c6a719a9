using System;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IAnalyticsUrlAppender
    {
        /// <summary>
        /// True while the session has its analytics id and the URL does not carry it yet.
        /// </summary>
        bool ShouldAppendAnalyticsInformationToQueryString(string url);

        string AppendAnalyticsInformationToQueryString(string url);
    }
}

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Adds the session's analytics id (the RPID from the shop's cookies) to a web page's query,
    /// so the web checkout's analytics join the app's for the same user.
    /// </summary>
    public class AnalyticsUrlAppender : IAnalyticsUrlAppender
    {
        private const string RpidKey = "rpid";
        private readonly IClientSession _clientSession;

        public AnalyticsUrlAppender(IClientSession clientSession)
        {
            _clientSession = clientSession;
        }

        private string Rpid => _clientSession.AppCookies?.RPId;

        public bool ShouldAppendAnalyticsInformationToQueryString(string url)
            => !string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(Rpid)
               && url.IndexOf(RpidKey + "=", StringComparison.OrdinalIgnoreCase) < 0;

        public string AppendAnalyticsInformationToQueryString(string url)
            => $"{url}{(url.Contains("?") ? "&" : "?")}{RpidKey}={Uri.EscapeDataString(Rpid)}";
    }
}
