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
    public class RealtimeIngressService : IRealtimeIngressService
    {
        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IAppSettingsProvider _appSettingsProvider;
        private readonly IAppValueProvider _valueProvider;
        private readonly IClientSession _clientSession;

        public RealtimeIngressService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;
            _appSettingsProvider = appSettingsProvider;
            _valueProvider = valueProvider;
            _clientSession = clientSession;
            ResetService();
        }

        private string BaseUrl => _appSettingsProvider?.RealtimeIngressBaseApiUrl ?? _valueProvider?.RealtimeIngressBaseApiUrl;

        public Task TrackEventAsync(string eventType, IReadOnlyList<string> productSku)
        {
            var rpid = _clientSession.AppCookies?.RPId;
            if (string.IsNullOrEmpty(BaseUrl) || string.IsNullOrEmpty(rpid) || productSku == null || productSku.Count == 0)
            {
                return Task.CompletedTask;
            }

            return _apiRequestHandler.PostAsync<object, IngressEvent>("events", new IngressEvent
            {
                EventType = eventType,
                Rpid = rpid,
                Territory = _clientSession.Country?.CountryCode,
                ProductSku = productSku
            });
        }

        public void ResetService()
        {
            if (!string.IsNullOrEmpty(BaseUrl))
            {
                _apiRequestHandler.Initialize(BaseUrl, null, null);
            }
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
