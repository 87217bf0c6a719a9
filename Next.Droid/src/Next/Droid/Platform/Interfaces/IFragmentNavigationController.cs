using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AlmeTix.Shared.Enumerations;

namespace Next.Droid.Platform.Interfaces
{
    /// <summary>
    /// One tab's page stack in the tabbed start screen: the tab it belongs to, the view port it
    /// shows in and the page on top.
    /// </summary>
    public interface IFragmentNavigationController<out T> where T : Fragment
    {
        ValvaVexTab TabType { get; }

        FrameLayout ParentViewPort { get; }

        Fragment CurrentVisibleFragment { get; }

        FragmentManager ChildFragmentManager { get; }

        void NavigateToFragment(Fragment fragmentToNavigateTo, bool addToBackStack, string tag, View transitioningView = null);

        void NavigateBack(bool shouldNavigateBackToRoot);

        void PopFragment();

        void ViewWillAppear();

        void ViewWillDisappear();

        void CreateRootFragment();

        bool MatchControllerToMenuItem(IMenuItem menuItem);
    }
}
