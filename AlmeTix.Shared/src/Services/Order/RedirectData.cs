namespace AlmeTix.Shared.Services.Order
{
    /// <summary>
    /// Where the order service was redirected to, and the response headers that came with it.
    /// </summary>
    public class RedirectData
    {
        public System.Uri RedirectUri { get; set; }
        public System.Net.Http.Headers.HttpResponseHeaders Headers { get; set; }
    }
}
