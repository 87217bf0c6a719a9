/*
 * Carries a product item number given at construction. Sender is never assigned and stays null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class RequestCountdownTimer : ITinyMessage
    {
        public object Sender { get; private set; }
        public string ProductItemNumber { get; set; }

        public RequestCountdownTimer(string itemNumber)
        {
            ProductItemNumber = itemNumber;
        }
    }
}
