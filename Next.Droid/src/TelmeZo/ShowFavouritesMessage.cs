/*
 * Parameterless message whose type alone signals that favourites should be shown.
 */
namespace TelmeZo
{
    public class ShowFavouritesMessage
    {
        public ShowFavouritesMessage()
        {

        }
    }
}
