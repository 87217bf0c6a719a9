/*
 * Produces IHttpClientWrapper instances, so callers depend on the wrapper rather than on
 * HttpClient.
 */
namespace AlmeTix.Shared.Infrastructure.Network
{
    public interface IHttpClientFactory
    {
        IHttpClientWrapper CreateHttpClient();
    }
}
