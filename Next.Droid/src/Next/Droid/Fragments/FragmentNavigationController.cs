/*
 * Hosts one tab's stack of pages inside frame_navController and tracks which page is showing.
 * OnCreateView finds or builds a root page of type T. OnStart adds that root when nothing is there
 * yet, and NavigateToFragment puts new pages over it, with optional back-stack entries and a
 * shared-element transition. NavigateBack and PopFragment walk the stack back. ViewWillAppear and
 * ViewWillDisappear raise or lower the lifecycle cap of the visible page as the tab is shown or
 * hidden. _currentVisibleFragment is the state these methods share, and each method that changes
 * the stack updates it.
 */
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.NewMenuLayout;
using Next.Droid.Platform.Interfaces;
using TelmeZo.Services.Interfaces;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Views;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.Interfaces;
using Resource = Next.Droid.Resource;
using View = Android.Views.View;

namespace Next.Droid.Fragments
{
    public class FragmentNavigationController<T> : Fragment, IFragmentNavigationController<T> where T : Fragment
    {
        public FrameLayout ParentViewPort { get; }
        public ValvaVexTab TabType { get; private set; }

        /// <summary>
        /// Set in OnCreateView or CreateRootFragment; OnStart and ViewWillAppear read it, so they
        /// rely on one of those having run.
        /// </summary>
        private T _rootFragment;
        /// <summary>
        /// Compared by reference only, in MatchControllerToMenuItem.
        /// </summary>
        private readonly IMenuItem _menuItem;
        /// <summary>
        /// Set after the root is added, after a navigation to a BaseFragment or BaseTPFragment,
        /// after a pop and after a root rebuild; the pause and resume helpers act on it.
        /// </summary>
        private Fragment _currentVisibleFragment;

        public Fragment CurrentVisibleFragment
        {
            get { return _currentVisibleFragment; }
        }

        public bool IsPrimaryNavVisible { get; }

        /// <summary>
        /// Gates the shared-element part of NavigateToFragment.
        /// </summary>
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        public FragmentNavigationController(ValvaVexTab tabType, FrameLayout parentViewPort,
            IMenuItem menuItem, bool isPrimaryNavVisible = true)
        {
            TabType = tabType;
            ParentViewPort = parentViewPort;
            IsPrimaryNavVisible = isPrimaryNavVisible;
            _menuItem = menuItem;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // A root already in the frame is kept when the view is created again; otherwise one is
            // built, and OnStart adds it only when the back stack is empty, so a restored stack is
            // left in place.
            _rootFragment = ChildFragmentManager.FindFragmentById(Resource.Id.frame_navController) as T ?? Ioc.Default.Construct<T>();
            return inflater.Inflate(Resource.Layout.fragment_navigation_controller, container, false);
        }

        public override void OnStart()
        {
            base.OnStart();

            // The IsAdded check stops a root kept from an earlier view from being added twice, and
            // the count check leaves a restored stack on top.
            if (!_rootFragment.IsAdded &&
                ChildFragmentManager.BackStackEntryCount == 0)
            {
                var transaction = ChildFragmentManager.BeginTransaction();

                transaction.Add(Resource.Id.frame_navController,
                    _rootFragment,
                    $"{ParentViewPort.Id}_root");
                // The root stops at Started and reaches Resumed only when ResumeFragment lifts the
                // cap.
                transaction.SetMaxLifecycle(_rootFragment, Lifecycle.State.Started);

                ChildFragmentManager.CommitTransactionSafely(transaction);

                _currentVisibleFragment = _rootFragment;
            }
        }

        public void NavigateToFragment(Fragment fragmentToNavigateTo, bool addToBackStack, string tag,
            View transitioningView = null)
        {
            var transaction = ChildFragmentManager.BeginTransaction();

            // Custom animations apply only to the operations added after them.
            if (fragmentToNavigateTo is BaseFragment baseFragment)
            {
                // Arguments are enter, exit, pop-enter and pop-exit, so the new page animates in
                // when shown and out when popped, while the page it covers and the page that
                // reappears get no animation.
                transaction.SetCustomAnimations(
                    baseFragment.AnimationResource,
                    0,
                    0,
                    baseFragment.ExitAnimationResource);
            }

            transaction.Replace(Resource.Id.frame_navController, fragmentToNavigateTo, tag);

            if (transitioningView is not null && _featureService.IsFeatureActive("CustomAnimations"))
            {
                // Reordering lets the manager optimise the operations in this transaction, which
                // the shared-element transition needs.
                transaction.SetReorderingAllowed(true);
                ViewCompat.SetTransitionName(transitioningView, transitioningView.TransitionName);
                // The view's transition name is the key the incoming page must use for its
                // matching view.
                transaction.AddSharedElement(transitioningView, transitioningView.TransitionName);
            }

            if (addToBackStack)
            {
                // The tag doubles as the back-stack entry name.
                transaction.AddToBackStack(tag);
            }

            ChildFragmentManager.CommitTransactionSafely(transaction);
            // Runs the transaction now, so the new page is in place before the tracked fragment is
            // updated below.
            ChildFragmentManager.ExecutePendingTransactions();

            // A page of any other type leaves the previous value tracked.
            if(fragmentToNavigateTo is BaseFragment bf)
            {
                _currentVisibleFragment = bf;
            }
            else if (fragmentToNavigateTo is BaseTPFragment baseTpFragment)
            {
                _currentVisibleFragment = baseTpFragment;
            }
        }

        public void NavigateBack(bool shouldNavigateBackToRoot)
        {
            // With three entries the loop pops two, leaving one, and the PopFragment call below
            // removes that last one so the root shows.
            if (shouldNavigateBackToRoot && ChildFragmentManager.BackStackEntryCount > 1)
            {
                while (ChildFragmentManager.BackStackEntryCount > 1)
                {
                    ChildFragmentManager.PopBackStackImmediate();
                }
            }

            // A web view screen handles back itself, so nothing is popped from the stack in that
            // case; going back to the root pops the last entry all the same.
            if (_currentVisibleFragment is IWebView webFragment &&
                !(shouldNavigateBackToRoot && ChildFragmentManager.BackStackEntryCount > 0))
            {
                webFragment.NavigateBack();
            }
            else
            {
                PopFragment();
            }
        }

        /// <summary>
        /// Pops the top fragment off the tab, as back does for a page that is not a web view
        /// screen; a web view screen that closes itself calls this, since handing it back to its
        /// own NavigateBack would close it again.
        /// </summary>
        public void PopFragment()
        {
            // With an empty back stack nothing is popped and the root stays.
            ChildFragmentManager.PopBackStackImmediate();
            if (ChildFragmentManager.Fragments.Count > 0)
            {
                // The last BaseFragment in the manager's list is taken as the page now on top; it
                // is null when there is none.
                _currentVisibleFragment = ChildFragmentManager?.Fragments?.LastOrDefault(frg => frg is BaseFragment);
                // Do not update if ev 2nd level fragment or fragment that do not implement BaseFragment
                // Avoid collapsed mega nav (back from category fragment)
                if(_currentVisibleFragment is BaseFragment bf &&
                    bf is not NMLCategoriesFragment &&
                    bf is not NMLCollectionsFragment &&
                    bf is not Favourites.Phone.FavouritesPhoneFragment)
                {
                    bf.SynchroniseToolbarAndMegaNav();
                    bf.OnBackPressed();
                }
            }
        }

        public void CreateRootFragment()
        {
            // A fresh root replaces whatever is in the frame, but the back stack itself is not
            // cleared.
            _rootFragment = Ioc.Default.Construct<T>();

            var transaction = ChildFragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.frame_navController, _rootFragment, _rootFragment.Id.ToString());
            transaction.SetMaxLifecycle(_rootFragment, Lifecycle.State.Started);
            // The commit goes ahead even after state is saved, so this change may not be restored
            // with the saved state.
            transaction.CommitAllowingStateLoss();

            _currentVisibleFragment = _rootFragment;
        }

        public void ViewWillAppear()
        {
            // Roots that are not IPersisted are rebuilt each time the tab appears. IPersisted
            // roots are kept, and their visible page is resumed only when it is not already
            // resumed.
            if (_rootFragment is not IPersisted &&
                IsAdded)
            {
                CreateRootFragment();
            }
            else if (_rootFragment is IPersisted &&
                     IsAdded &&
                     !_currentVisibleFragment.IsResumed)
            {
                ResumeFragment(_currentVisibleFragment);
            }
        }

        public void ViewWillDisappear()
        {
            // The visible page drops out of Resumed while the tab is hidden; for an IPersisted
            // root, ViewWillAppear lifts it back.
            PauseFragment(_currentVisibleFragment);
        }

        public bool MatchControllerToMenuItem(IMenuItem menuItem)
        {
            return ReferenceEquals(menuItem, _menuItem);
        }

        private void PauseFragment(Fragment fragment)
        {
            var transaction = ChildFragmentManager.BeginTransaction();
            transaction.SetMaxLifecycle(fragment, Lifecycle.State.Started);
            transaction.CommitAllowingStateLoss();
        }

        private void ResumeFragment(Fragment fragment)
        {
            var transaction = ChildFragmentManager.BeginTransaction();
            transaction.SetMaxLifecycle(fragment, Lifecycle.State.Resumed);
            transaction.CommitAllowingStateLoss();
        }

        FragmentManager IFragmentNavigationController<T>.ChildFragmentManager =>
            ChildFragmentManager;
    }
}
