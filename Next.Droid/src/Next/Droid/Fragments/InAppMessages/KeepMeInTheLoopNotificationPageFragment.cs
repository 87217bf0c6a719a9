/*
 * Hosts a full-screen page that embeds a child fragment built for a
 * KeepMeInTheLoopNotificationViewModel. OnCreate sets the toolbar title and hides primary
 * navigation. OnCreateView pads the container layout by the system navigation bar height when the
 * platform reports one. It then replaces that container's contents with the fragment that the
 * fragment provider builds from a newly constructed view model.
 */
using Android.OS;
using AndroidX.Fragment.App;
using System;
using Android.Views;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.KeepMeInTheLoop;
using Next.Droid.Activities.Start;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using Android.Widget;

namespace Next.Droid.Fragments.InAppMessages
{
    public class KeepMeInTheLoopNotificationPageFragment : BaseViewModelFragment<KeepMeInTheLoopNotificationViewModel>
    {
        private StartBaseActivity _parentActivity;
        private readonly IFragmentProvider _fragmentProvider = Ioc.Default.GetRequiredService<IFragmentProvider>();
        private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();
        private Fragment _keepMeInTheLoopNotificationPageFragment;

        protected override int LayoutResource => Resource.Layout.page_keep_me_in_the_loop;

        public override string Title => "Turn On Notifications";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ToolbarController?.AddToolbarTitleText(Title);
            HidePrimaryNavigation = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // A new view model is constructed on every view creation and is passed only to the
            // child fragment created below.
            var viewModel = _serviceProvider.Construct<KeepMeInTheLoopNotificationViewModel>();

            // GetIdentifier returns 0 when the platform has no such dimension resource, so the
            // padding step is skipped in that case.
            int identifierId = this.Context.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");

            if(identifierId > 0)
            {
                LinearLayout keepMeInTheLoopLayout = view.FindViewById<LinearLayout>(Resource.Id.keep_me_in_the_loop);
                int navBarSize = this.Context.Resources.GetDimensionPixelSize(identifierId);
                // The bottom padding keeps the hosted content clear of the system bar; for
                // example, a 48 px bar gives SetPadding(0, 0, 0, 48).
                keepMeInTheLoopLayout.SetPadding(0, 0, 0, navBarSize);
            }

            var fragmentTransaction = FragmentManager.BeginTransaction();
            _keepMeInTheLoopNotificationPageFragment = _fragmentProvider.CreateFragment(viewModel, Context);
            // Replace removes whatever fragment this manager already holds in the
            // keep_me_in_the_loop container, so a recreated view swaps in the new child instead of
            // stacking it.
            fragmentTransaction.Replace(Resource.Id.keep_me_in_the_loop, _keepMeInTheLoopNotificationPageFragment);
            fragmentTransaction.Commit();

            return view;
        }
    }
}
