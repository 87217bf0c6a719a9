using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// Sorts image request statuses into the HTTP classes and logs failed image loads (client and
    /// server errors) with an "IMG-" code made of the status.
    /// </summary>
    public class ImageServiceFailureHelper : IImageServiceFailureHelper
    {
        private readonly ILoggingProvider _loggingProvider;

        public ImageServiceFailureHelper(ILoggingProvider loggingProvider)
        {
            _loggingProvider = loggingProvider;
        }

        public bool LogError(string imageUrl, int httpStatus)
        {
            if (!IsClientError(httpStatus) && !IsServerError(httpStatus))
            {
                return false;
            }
            _loggingProvider.TrackError("ImageServiceFailure", new Dictionary<string, string> { ["ErrorCode"] = GenerateErrorCode(httpStatus), ["ImageUrl"] = imageUrl });
            return true;
        }

        public bool IsSuccessful(int httpStatus) => httpStatus >= 200 && httpStatus < 300;

        public string GenerateErrorCode(int httpStatus) => $"IMG-{httpStatus}";

        public bool IsRedirect(int httpStatus) => httpStatus >= 300 && httpStatus < 400;

        public bool IsClientError(int httpStatus) => httpStatus >= 400 && httpStatus < 500;

        public bool IsServerError(int httpStatus) => httpStatus >= 500 && httpStatus < 600;

        public async Task<int> GetStatusCodeFromUrlAsync(HttpClient httpClient, string url)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Head, url))
            using (var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
            {
                return (int)response.StatusCode;
            }
        }
    }
}
