/*
 * A message with no payload. Sender is never assigned and stays null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class SBCFabricInformationMessage : ITinyMessage
    {
        public object Sender { get; private set; }        

        public SBCFabricInformationMessage()
        {

        }
    }
}
