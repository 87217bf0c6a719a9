/*
 * Hub message carrying a selected Favourite; the value is stored as given and can be replaced
 * through its setter.
 */
using TinyMessenger;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages
{
    public class FavouriteSelectedMessage : ITinyMessage
    {
        public object Sender { get; }
        public Favourite SelectedFavourite { get; set; }

        public FavouriteSelectedMessage(Favourite selectedFavourite)
        {
            SelectedFavourite = selectedFavourite;
        }
    }
}
