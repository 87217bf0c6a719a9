/*
 * Carries the product details needed to open the personalisation portal, filled through setters
 * after construction. The personalised flag is a string like most values; only IsFormsPdp is a
 * bool. Sender stays null.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages.Personalisation;

public class LaunchPersonalisationPortalMessage : ITinyMessage
{
    public object Sender { get; private set; }

    public string ItemNumber { get; set; }

    public string ItemPrice { get; set; }

    public string OptionNumber { get; set; }

    public string Chain { get; set; }

    public string IsPersonalised{ get; set; }

    public string PersonalisedGiftTheme{ get; set; }

    public string DDFulfiller{ get; set; }

    public string ItemDescription{ get; set; }

    public string FulfilmentType{ get; set; }

    public bool IsFormsPdp { get; set; }
}
