/*
 * Hosts a summary page inside a phone activity. On view creation it builds a new view model from
 * the service provider, asks the fragment provider to wrap it in a fragment, and puts that
 * fragment into the layout's fragment_container. The container gets bottom padding equal to the
 * system navigation bar height. When the view is torn down, the hosted fragment goes back to the
 * provider for cleanup and the reference is cleared, so each view lifetime creates and releases
 * its own hosted fragment.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.KeepMeInTheLoop;

namespace Next.Droid.Fragments.InAppMessages
{
    public class KeepMeInTheLoopSummaryPageFragment : BaseViewModelFragment<KeepMeInTheLoopSummaryViewModel>
    {
        private readonly IFragmentProvider _fragmentProvider = Ioc.Default.GetRequiredService<IFragmentProvider>();
        private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();

        private StartPhoneActivity _parentActivity;
        private  AndroidX.Fragment.App.Fragment _keepMeInTheLoopSummaryPageFragment;
        protected override int LayoutResource => Resource.Layout.fragment_keep_me_in_the_loop_summary;
        public override string Title => "Notifications";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // If the host is not a StartPhoneActivity, the as-cast yields null and setting the
            // toolbar title is skipped rather than throwing.
            _parentActivity = Activity as StartPhoneActivity;
            _parentActivity?.AddToolbarTitleText(Title);
            HidePrimaryNavigation = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var viewModel = DependencyInjectionExtensions.Construct<KeepMeInTheLoopSummaryViewModel>(_serviceProvider);

            // GetIdentifier returns 0 when no such resource exists, so padding is only applied
            // when the platform defines this dimension.
            int navbarId = Context.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
            if (navbarId > 0)
            {
                var fragmentContainer = view.FindViewById<LinearLayout>(Resource.Id.fragment_container);
                var actionbarSize = Context.Resources.GetDimensionPixelSize(navbarId);
                fragmentContainer.SetPadding(0, 0, 0, actionbarSize);
            }

            var fragmentTransaction = base.FragmentManager.BeginTransaction();

            _keepMeInTheLoopSummaryPageFragment = _fragmentProvider.CreateFragment<KeepMeInTheLoopSummaryViewModel>(viewModel, Context);
            fragmentTransaction.Replace(Resource.Id.fragment_container, _keepMeInTheLoopSummaryPageFragment);

            // Commit schedules the transaction, so the hosted fragment is attached after this
            // method returns, not immediately.
            fragmentTransaction.Commit();

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Relies on the reference set in OnCreateView. Clearing it afterwards stops a later
            // teardown from cleaning up a stale fragment.
            _fragmentProvider.CleanUpFormsPageFragment(_keepMeInTheLoopSummaryPageFragment);
            _keepMeInTheLoopSummaryPageFragment = null;
        }
    }
}
