/*
 * Read-only title whose changes are announced through property change notification.
 */
using System.ComponentModel;

namespace AlmeTix.Shared.Core
{
    public interface IHasTitle : INotifyPropertyChanged
    {
        string Title { get; }
    }
}
