/*
 * Page component contract: layout flags, visibility, nested absolute components, and hooks for
 * setup and host appearing or disappearing. Each hook returns a Task, so a host can await them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Core
{
    public interface IComponentViewModel : INotifyPropertyChanged
    {
        bool IsAbsolutePositioned { get; }
        bool IsStackedLeftInLandscape { get; }
        bool IsVisible { get; }

        IEnumerable<IComponentViewModel> AbsoluteComponentViewModels { get; }

        Task InitAsync();
        Task OnHostAppearingAsync();
        Task OnHostDisappearingAsync();
    }
}
