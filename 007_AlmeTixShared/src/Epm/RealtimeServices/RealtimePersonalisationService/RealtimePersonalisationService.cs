using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService
{
    /// <summary>
    /// Asks the realtime personalisation API for the customer's manual audience segment (MAS id,
    /// "ID=PH1_Z|PH2_Z|...") by their RPID and puts it into the session's cookies, where the
    /// content personalisation reads it.
    /// </summary>
    public class RealtimePersonalisationService : IRealtimePersonalisationService
    {
        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IAppSettingsProvider _appSettingsProvider;
        private readonly IAppValueProvider _valueProvider;
        private readonly IClientSession _clientSession;

        public RealtimePersonalisationService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;
            _appSettingsProvider = appSettingsProvider;
            _valueProvider = valueProvider;
            _clientSession = clientSession;
            ResetService();
        }

        private string BaseUrl => _appSettingsProvider?.RealtimePersonalisationBaseApiUrl ?? _valueProvider?.RealtimePersonalisationBaseApiUrl;

        public async Task RetrieveMasIdAsync()
        {
            var cookies = _clientSession.AppCookies;
            if (string.IsNullOrEmpty(BaseUrl) || string.IsNullOrEmpty(cookies?.RPId))
            {
                return;
            }

            var response = await _apiRequestHandler.GetAsync<MasIdResponse>($"masid/{cookies.RPId}", skipCaching: true);
            if (!string.IsNullOrEmpty(response?.MasId))
            {
                cookies.ManualAudienceSegment = response.MasId;
            }
        }

        public void ResetService()
        {
            if (!string.IsNullOrEmpty(BaseUrl))
            {
                _apiRequestHandler.Initialize(BaseUrl, null, null);
            }
        }

        private class MasIdResponse
        {
            public string MasId { get; set; }
        }
    }
}
