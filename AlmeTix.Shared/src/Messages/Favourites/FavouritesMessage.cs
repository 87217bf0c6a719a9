/*
 * Signals a favourites event. FromBranch is false by default and true only when the bool
 * constructor or its setter says so.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages.Favourites;

public class FavouritesMessage : ITinyMessage
{
    public FavouritesMessage()
    {
        FromBranch = false;
    }
    
    public FavouritesMessage(bool isFromBranch)
    {
        FromBranch = isFromBranch;
    }

    public object Sender { get; }
    public bool FromBranch { get; set; }
}
