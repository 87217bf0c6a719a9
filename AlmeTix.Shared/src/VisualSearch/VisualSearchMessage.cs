/*
 * Messenger payload that asks for a visual search, carrying its source type, an optional image URL
 * and whether it retries after an error.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.VisualSearch;

public class VisualSearchMessage : ITinyMessage
{
    public object Sender { get; private set; }
    
    public VisualSearchSourceType VisualSearchSourceType { get; set; }
    public string ImageUrl { get; set; }
    public bool RetryFromError { get; set; }

    /// <summary>
    /// All parameters are optional, so a bare message has the Unknown source, no URL and no retry.
    /// </summary>
    public VisualSearchMessage(VisualSearchSourceType visualSearchSourceType = VisualSearchSourceType.Unknown, string imageUrl = null, bool retryFromError = false)
    {
        VisualSearchSourceType = visualSearchSourceType;
        ImageUrl = imageUrl;
        RetryFromError = retryFromError;
    }
}
