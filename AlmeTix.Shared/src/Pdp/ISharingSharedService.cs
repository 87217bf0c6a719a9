/*
 * Exposes the product share action as an asynchronous relay command from CommunityToolkit.Mvvm.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace AlmeTix.Shared.Pdp
{
    public interface ISharingSharedService : INotifyPropertyChanged
    {
        IAsyncRelayCommand ShareCommand { get; }
    }
}
