/*
 * Publishes a message through PublishAsync with no completion callback, so callers don't wait for
 * delivery.
 */
using TinyMessenger;

namespace AlmeTix.Shared
{
    public static class TinyMessengerExtension
    {
        public static void PublishMessage<T>(this ITinyMessengerHub messengerHub, T message) where T : class, ITinyMessage
        {
            messengerHub.PublishAsync(message);
        }
    }
}
