using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService
{
    /// <summary>
    /// Posts product events (view_item, view_items...) with the customer's RPID and the SKUs to
    /// the realtime ingress API, which feeds the realtime personalisation. Nothing is sent
    /// without an ingress URL, an RPID or SKUs.
    /// </summary>
    public class RealtimeIngressService : EpmServiceBase, IRealtimeIngressService
    {
        public RealtimeIngressService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
        }

        protected override string EpmBaseUrl => AppSettingsProvider?.RealtimeIngressBaseApiUrl ?? ValueProvider?.RealtimeIngressBaseApiUrl;

        protected override string RequestBaseUrl => EpmBaseUrl;

        public Task TrackEventAsync(string eventType, IReadOnlyList<string> productSku)
        {
            var rpid = ClientSession.AppCookies?.RPId;
            if (string.IsNullOrEmpty(EpmBaseUrl) || string.IsNullOrEmpty(rpid) || productSku == null || productSku.Count == 0)
            {
                return Task.CompletedTask;
            }

            return ApiRequestHandler.PostAsync<object, IngressEvent>("events", new IngressEvent
            {
                EventType = eventType,
                Rpid = rpid,
                Territory = ClientSession.Country?.CountryCode,
                ProductSku = productSku
            });
        }

        private class IngressEvent
        {
            public string EventType { get; set; }
            public string Rpid { get; set; }
            public string Territory { get; set; }
            public IReadOnlyList<string> ProductSku { get; set; }
        }
    }
}
