/*
 * Property-notifying contract with one call announcing that absolute component view models
 * changed.
 */
using System.ComponentModel;

namespace AlmeTix.Shared.Core
{
    public interface IComponentContext : INotifyPropertyChanged
    {
        void RaiseAbsoluteComponentViewModelsChanged();
    }
}
