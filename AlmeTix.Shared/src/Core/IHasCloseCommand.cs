/*
 * Exposes a settable close command, so callers can assign the action.
 */
using System.Windows.Input;

namespace AlmeTix.Shared.Core
{
    public interface IHasCloseCommand
    {
        ICommand CloseCommand { get; set; }
    }
}
