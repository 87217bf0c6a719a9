/*
 * Reports that adding or removing a favourite failed. It names the item by number and option code
 * so the receiver can find that item.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages.Favourites;

public class UpdatingFavouritesFailedMessage : ITinyMessage
{
    public UpdatingFavouritesFailedMessage(string itemNumber, string optionCode, UpdateFavourtiesType updateType)
    {
        ItemNumber = itemNumber;
        OptionCode = optionCode;
        UpdateType = updateType;
    }

    public object Sender { get; }
    public string ItemNumber { get; set; }
    public string OptionCode { get; set; }
    public UpdateFavourtiesType UpdateType { get; set; }

    /// <summary>
    /// Nested enum, so outside code refers to it as
    /// UpdatingFavouritesFailedMessage.UpdateFavourtiesType.
    /// </summary>
    public enum UpdateFavourtiesType
    {
        RemoveFromFavourites,
        AddToFavourites
    }
}
