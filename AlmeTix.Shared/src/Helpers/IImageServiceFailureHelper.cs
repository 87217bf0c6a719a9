/*
 * Sorts HTTP status codes for image loads into success, redirect, client error and server error,
 * builds an error code string from a status, and fetches a URL's status asynchronously through an
 * HttpClient the caller supplies.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Helpers
{
    public interface IImageServiceFailureHelper
    {
        bool LogError(string imageUrl, int httpStatus);
        bool IsSuccessful(int httpStatus);
        string GenerateErrorCode(int httpStatus);
        bool IsRedirect(int httpStatus);
        bool IsClientError(int httpStatus);
        bool IsServerError(int httpStatus); 
        Task<int> GetStatusCodeFromUrlAsync(HttpClient httpClient, string url);
    }
}
