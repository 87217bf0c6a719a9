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
    /// clears what the service holds.
    /// </summary>
    public abstract class EpmServiceBase
    {
        protected readonly IApiRequestHandler ApiRequestHandler;
        private readonly IAppSettingsProvider _appSettingsProvider;
        private readonly IAppValueProvider _valueProvider;
        protected readonly IClientSession ClientSession;

        protected EpmServiceBase(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
        {
            ApiRequestHandler = apiRequestHandler;
            _appSettingsProvider = appSettingsProvider;
            _valueProvider = valueProvider;
            ClientSession = clientSession;
            ResetService();
        }

        protected string EpmBaseUrl => _appSettingsProvider?.EpmBaseApiUrl ?? _valueProvider?.EpmServicesBaseUrl;

        public virtual void ResetService()
        {
            if (!string.IsNullOrEmpty(EpmBaseUrl))
            {
                ApiRequestHandler.Initialize($"{EpmBaseUrl.TrimEnd('/')}/{ClientSession?.Country?.CountryCode}/{ClientSession?.SelectedLanguageCode}/", null, null);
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
