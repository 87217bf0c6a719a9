/*
 * Exposes the current ContingencyState and lets a caller force a state and later remove that
 * override. It also shows or hides the contingency view as needed and reports whether that view is
 * in the hierarchy.
 */
using Xamarin.Forms;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Providers.SupportProviders.Interfaces
{
    public interface IContingencyModeProvider
    {
        ContingencyState State { get; }

        void ForceState(ContingencyState state);
        void RemoveForcedState();
        void ShowOrHideIfNeeded();
        bool IsViewInHierarchy();
    }
}
