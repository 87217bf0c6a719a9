/*
 * Decides whether to show the Keep Me In The Loop banner on the homepage. If it is shown, the
 * banner fragment is placed in the host's child fragment manager and its containers are made
 * visible. SetUpKeepMeInTheLoopAsync first asks the service, then moves to the UI thread for the
 * fragment transaction and the visibility changes. It checks at each stage whether the activity or
 * the fragment manager has been destroyed, since either can happen while the check is pending. The
 * host passes in all views and managers through the constructor.
 */
using Android.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Home
{
    public class KeepMeInTheLoopController : IDisposable
    {
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        private readonly MeasuredFormsContentViewGroup _bannerContainer;
        private readonly FrameLayout _banner;
        private readonly FragmentManager _childFragmentManager;
        private readonly FragmentActivity _activity;

        private readonly IFragmentProvider _fragmentProvider;
        private readonly IServiceProvider _serviceProvider;
        private readonly IKeepMeInTheLoopService _keepMeInTheLoopService;

        private KeepMeInTheLoopBannerViewModel _bannerViewModel;
        private Fragment _keepMeInTheLoopBannerFragment;

        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public KeepMeInTheLoopController(IFragmentProvider fragmentProvider,
            IServiceProvider serviceProvider,
            IKeepMeInTheLoopService keepMeInTheLoopService,
            MeasuredFormsContentViewGroup bannerContainer,
            FrameLayout banner,
            FragmentManager childFragmentManager,
            FragmentActivity activity)
        {
            _fragmentProvider = fragmentProvider;
            _serviceProvider = serviceProvider;
            _keepMeInTheLoopService = keepMeInTheLoopService;
            _bannerContainer = bannerContainer;
            _banner = banner;
            _childFragmentManager = childFragmentManager;
            _activity = activity;
        }

        public async Task SetUpKeepMeInTheLoopAsync()
        {
            // The view model is built before the check, so it exists even when the banner is not
            // shown.
            _bannerViewModel = _serviceProvider.Construct<KeepMeInTheLoopBannerViewModel>();

            // ConfigureAwait(false) means the rest of the method may run off the UI thread, which
            // is why the fragment work is posted with RunOnUiThread.
            if (await _keepMeInTheLoopService.ShouldDisplayKeepMeInTheLoopBannerAsync().ConfigureAwait(false))
            {
                // A null or destroyed activity ends setup with no banner.
                if (_activity?.IsDestroyed ?? true)
                {
                    return;
                }

                _activity.RunOnUiThread(() =>
                {
                    // Checked again inside the callback, because the manager can be destroyed
                    // between posting the callback and running it.
                    if (_childFragmentManager?.IsDestroyed ?? true)
                    {
                        return;
                    }

                    var transaction = _childFragmentManager.BeginTransaction();

                    _keepMeInTheLoopBannerFragment = _fragmentProvider.CreateFragment(_bannerViewModel, _activity);

                    // Adds when the slot is empty and replaces when a banner fragment is already
                    // there, so repeated setup leaves a single banner.
                    if (_childFragmentManager.FindFragmentById(Resource.Id.fragment_keepmeintheloop_banner) == null)
                    {
                        transaction.Add(Resource.Id.fragment_keepmeintheloop_banner, _keepMeInTheLoopBannerFragment);
                    }
                    else
                    {
                        transaction.Replace(Resource.Id.fragment_keepmeintheloop_banner, _keepMeInTheLoopBannerFragment);
                    }

                    // Commits instead of throwing even if the host's state has already been saved.
                    // In that case the change can be lost when the state is restored.
                    transaction.CommitAllowingStateLoss();

                    // Both containers become visible only after the fragment is placed; when the
                    // banner is not shown they keep their previous visibility.
                    _bannerContainer.Visibility = Android.Views.ViewStates.Visible;
                    _banner.Visibility = Android.Views.ViewStates.Visible;
                });
            }
        }

        public void Dispose()
        {
            _disposables.Dispose();
        }
    }
}
