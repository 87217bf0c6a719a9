/*
 * Asks a listener to show an alert of the set AlertType; Sender stays null.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Messages;

public class DisplayAlertMessage : ITinyMessage
{
    public object Sender { get; private set; }
    public AlertType AlertType { get; set; }
}
