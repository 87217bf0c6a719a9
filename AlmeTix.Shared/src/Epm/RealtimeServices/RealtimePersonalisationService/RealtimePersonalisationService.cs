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
    public class RealtimePersonalisationService : EpmServiceBase, IRealtimePersonalisationService
    {
        public RealtimePersonalisationService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
        }

        protected override string EpmBaseUrl => AppSettingsProvider?.RealtimePersonalisationBaseApiUrl ?? ValueProvider?.RealtimePersonalisationBaseApiUrl;

        protected override string RequestBaseUrl => EpmBaseUrl;

        public async Task RetrieveMasIdAsync()
        {
            var cookies = ClientSession.AppCookies;
            if (string.IsNullOrEmpty(EpmBaseUrl) || string.IsNullOrEmpty(cookies?.RPId))
            {
                return;
            }

            var response = await ApiRequestHandler.GetAsync<MasIdResponse>($"masid/{cookies.RPId}", skipCaching: true);
            if (!string.IsNullOrEmpty(response?.MasId))
            {
                cookies.ManualAudienceSegment = response.MasId;
            }
        }

        private class MasIdResponse
        {
            public string MasId { get; set; }
        }
    }
}
