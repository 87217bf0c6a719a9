/*
 * Asks the app to switch mode; IsSale true picks the sale mode.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages;

public class SwitchAppModeMessage : ITinyMessage
{
    public SwitchAppModeMessage(bool isSale)
    {
        IsSale = isSale;
    }

    public object Sender { get; }
    
    public bool IsSale { get; set; }
}
