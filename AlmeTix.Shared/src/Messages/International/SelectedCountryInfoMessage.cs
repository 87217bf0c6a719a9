/*
 * Signal with no payload about selected country info; Sender stays null.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages.International;

public class SelectedCountryInfoMessage : ITinyMessage
{
    public object Sender { get; private set; }
}
