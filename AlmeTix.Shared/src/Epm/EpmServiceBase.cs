using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Epm
{
    /// <summary>
    /// Shared set-up of the EPM services: each one calls the EPM API through its own request
    /// handler, based at the app setting's EPM URL (or the brand's when unset) for the session's
    /// country and language, as CatalogueService picks it. ResetService re-points the handler and
    /// clears what the service holds. The realtime services use it with their own URL, as it is.
    /// </summary>
    public abstract class EpmServiceBase
    {
        protected readonly IApiRequestHandler ApiRequestHandler;
        protected readonly IAppSettingsProvider AppSettingsProvider;
        protected readonly IAppValueProvider ValueProvider;
        protected readonly IClientSession ClientSession;

        protected EpmServiceBase(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
        {
            ApiRequestHandler = apiRequestHandler;
            AppSettingsProvider = appSettingsProvider;
            ValueProvider = valueProvider;
            ClientSession = clientSession;
            ResetService();
        }

        protected virtual string EpmBaseUrl => AppSettingsProvider?.EpmBaseApiUrl ?? ValueProvider?.EpmServicesBaseUrl;

        protected virtual string RequestBaseUrl => $"{EpmBaseUrl.TrimEnd('/')}/{ClientSession?.Country?.CountryCode}/{ClientSession?.SelectedLanguageCode}/";

        public virtual void ResetService()
        {
            if (!string.IsNullOrEmpty(EpmBaseUrl))
            {
                ApiRequestHandler.Initialize(RequestBaseUrl, null, null);
            }
        }

        /// <summary>
        /// Null when no EPM URL is set, as CatalogueService answers then.
        /// </summary>
        protected Task<T> GetAsync<T>(string requestUri) where T : class
            => string.IsNullOrEmpty(EpmBaseUrl) ? Task.FromResult<T>(null) : ApiRequestHandler.GetAsync<T>(requestUri, followRedirect: true);

        protected string Query(string requestUri, IDictionary<string, string> parameters)
        {
            foreach (var parameter in parameters)
            {
                if (!string.IsNullOrEmpty(parameter.Value))
                {
                    requestUri = ApiRequestHandler.AddQueryStringParameter(requestUri, parameter.Key, parameter.Value);
                }
            }
            return requestUri;
        }
    }
}
