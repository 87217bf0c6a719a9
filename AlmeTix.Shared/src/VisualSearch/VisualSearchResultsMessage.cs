/*
 * Messenger payload that delivers a single visual search result object to its subscribers.
 */
using TinyMessenger;
using AlmeTix.Shared.Services.Syte;

namespace AlmeTix.Shared.VisualSearch;

public class VisualSearchResultsMessage(SyteVisualSearchObject visualSearchObject) : ITinyMessage
{
    public object Sender { get; private set; }
    public SyteVisualSearchObject VisualSearchObject { get; set; } = visualSearchObject;
}
