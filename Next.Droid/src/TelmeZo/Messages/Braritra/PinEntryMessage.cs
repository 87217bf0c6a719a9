/*
 * A TinyMessenger message that carries a username, password, presentation style and animation flag
 * to its subscribers.
 */
using TinyMessenger;

using TelmeZo.Enumerations.Braritra;

namespace TelmeZo.Messages.Braritra
{
    public class PinEntryMessage : ITinyMessage
    {

        // De rigueur
        public object Sender { get; private set; }

        public string Username { get; set; }
        public string Password { get; set; }
        public PinEntryPresentationStyle PresentationStyle { get; set; }
        /// <summary>
        /// Publishers that leave this unset get animation.
        /// </summary>
        public bool Animate { get; set; } = true;
    }//End Class
}//End Namespace
