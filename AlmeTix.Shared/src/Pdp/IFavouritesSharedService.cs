/*
 * Gives the product page its favourite state, whether the item can be favourited, and the command
 * toggling the heart.
 */
using System.Windows.Input;
using System.ComponentModel;


namespace AlmeTix.Shared.Pdp
{
    public interface IFavouritesSharedService : INotifyPropertyChanged
    {
        ICommand ToggleHeartCommand { get; }

        bool IsFavourite { get; }
        
        bool CanFavouriteItem { get; }
    }
}
