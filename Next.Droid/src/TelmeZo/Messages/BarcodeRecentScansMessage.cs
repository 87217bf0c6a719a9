/*
 * A message with no payload. Its Sender is never assigned and stays null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class BarcodeRecentScansMessage: ITinyMessage
    {
        public object Sender { get; private set; }
    }
}
