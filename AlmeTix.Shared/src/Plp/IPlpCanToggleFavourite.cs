/*
 * Marks a list item that offers a command for toggling its favourite.
 */
using System.Windows.Input;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpCanToggleFavourite
    {
        ICommand ToggleFavouriteCommand { get; }
    }
}
