/*
 * Carries one flag for manual entry mode, fixed at construction. Sender is never assigned and
 * stays null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class BarcodeManualEntryMessage : ITinyMessage
    {
        public object Sender { get; private set; }
        public bool ManualEntryMode { get; private set; }

        public BarcodeManualEntryMessage(bool manualEntryMode)
        {
            this.ManualEntryMode = manualEntryMode;
        }
    }
}
