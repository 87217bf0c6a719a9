/*
 * Marks a list item that offers a command for opening its product page.
 */
using System.Windows.Input;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpCanGoToPdp
    {
        ICommand GoToPdpCommand { get; }
    }
}
