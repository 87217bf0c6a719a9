/*
 * Sets the contract shared by view models: change notification, setup from navigation data, ad and
 * screen names, and hooks for recycling and reuse.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace AlmeTix.Shared.ViewModels.Interfaces;

public interface IBaseViewModel : INotifyPropertyChanged
{
    void Init(IDictionary<string, string> navData);
    Task InitAsync();
    string GoogleAdUnitId { get; }
    string CurrentAdLoadPosition { get; set; }
    /// <summary>
    /// CallerMemberName fills in the calling member's name when no argument is passed.
    /// </summary>
    void OnPropertyChanged([CallerMemberName] string propertyName = "");
    string ScreenName { get; set; }
    string PixelScreenName { get; set; }
    Task PrepareForRecycle();
    Task PrepareForReUse();
}
