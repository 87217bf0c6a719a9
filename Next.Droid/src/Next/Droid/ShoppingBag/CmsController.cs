/*
 * Places one content fragment, built from a page id, into one of two fragment containers in a host
 * screen, and can later remove it. SetUpCmsContent builds a fresh CmsContentViewModel on the UI
 * thread. It uses that view model both to pick the container and to create the fragment, and
 * stores both so that HasSkinnyContent and HideCmsContent can read them. Each setup call
 * overwrites the stored pair, so HideCmsContent only removes the fragment from the latest
 * successful setup.
 */
using System;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.ShoppingBag
{
    public class CmsController
    {
        private readonly IFragmentProvider _fragmentProvider;
        private readonly IServiceProvider _serviceProvider;
        private readonly IAppValueProvider _valueProvider;
        private readonly MeasuredFormsContentViewGroup _skinnyCMSContainer;
        private readonly AndroidX.Fragment.App.FragmentManager _childFragmentManager;
        private readonly AndroidX.Fragment.App.FragmentActivity _activity;

        private AlmeTix.Shared.CmsControl.CmsContentViewModel _cmsContentViewModel;
        private AndroidX.Fragment.App.Fragment _cmsContentFragment;

        /// <summary>
        /// True only when a view model exists, its Height is above zero and it is flagged skinny.
        /// With no setup yet, the null view model makes the comparison false.
        /// </summary>
        public bool HasSkinnyContent => _cmsContentViewModel?.Height > 0d ? _cmsContentViewModel?.IsSkinnyCmsContent ?? false : false;

        public CmsController(IFragmentProvider fragmentProvider,
            IServiceProvider serviceProvider,
            IAppValueProvider valueProvider,
            MeasuredFormsContentViewGroup skinnyCmsContainer,
            AndroidX.Fragment.App.FragmentManager childFragmentManager, AndroidX.Fragment.App.FragmentActivity activity)
        {
            _fragmentProvider = fragmentProvider;
            _serviceProvider = serviceProvider;
            _valueProvider = valueProvider;
            _skinnyCMSContainer = skinnyCmsContainer;
            _childFragmentManager = childFragmentManager;
            _activity = activity;
        }

        /// <summary>
        /// Returns without doing anything when the activity is null or destroyed. Otherwise all
        /// fragment work is queued onto the UI thread, so this method returns before the fragment
        /// is attached.
        /// </summary>
        public void SetUpCmsContent(string pageId)
        {
            if (_activity?.IsDestroyed ?? true)
            {
                return;
            }

            _activity.RunOnUiThread(() =>
            {
                // Checked inside the queued action because the fragment manager can be destroyed
                // between queueing and running. Setup also stops when both configured page ids are
                // empty.
                if ((_childFragmentManager?.IsDestroyed ?? true) || (string.IsNullOrEmpty(_valueProvider.NextAdsPageId.ShoppingBagOsa) && string.IsNullOrEmpty(_valueProvider.NextAdsPageId.SkinnyAdsBagOsa)))
                {
                    return;
                }

                // Any exception during building, placing or committing is caught and ignored, so a
                // failed setup leaves no fragment and no error for the caller.
                try
                {
                    _cmsContentViewModel = _serviceProvider.Construct<CmsContentViewModel>();
                    // Any pageId other than ShoppingBagOsa counts as skinny. For example,
                    // SkinnyAdsBagOsa or an unrelated id goes to skinnyCMSContainer, and only an
                    // exact match with ShoppingBagOsa goes to cmsFragmentContainer.
                    _cmsContentViewModel.IsSkinnyCmsContent = pageId != _valueProvider.NextAdsPageId.ShoppingBagOsa;
                    _cmsContentViewModel.SetupCmsContentContext(pageId, CmsContentRequestSource.Component);

                    var transaction = _childFragmentManager.BeginTransaction();
                    _cmsContentFragment = _fragmentProvider.CreateFragment<CmsContentViewModel>(_cmsContentViewModel, _activity);

                    // Add is used when the chosen container is empty, and Replace is used when it
                    // already holds a fragment, so repeated setups never stack fragments in one
                    // container.
                    if (_cmsContentViewModel.IsSkinnyCmsContent)
                    {
                        if (_childFragmentManager.FindFragmentById(Resource.Id.skinnyCMSContainer) is null)
                        {
                            transaction.Add(Resource.Id.skinnyCMSContainer, _cmsContentFragment);
                        }
                        else
                        {
                            transaction.Replace(Resource.Id.skinnyCMSContainer, _cmsContentFragment);
                        }
                    }
                    else
                    {
                        if (_childFragmentManager.FindFragmentById(Next.Droid.Resource.Id.cmsFragmentContainer) is null)
                        {
                            transaction.Add(Next.Droid.Resource.Id.cmsFragmentContainer, _cmsContentFragment);
                        }
                        else
                        {
                            transaction.Replace(Next.Droid.Resource.Id.cmsFragmentContainer, _cmsContentFragment);
                        }
                    }

                    // Android's Commit throws once the manager's state has been saved, so the
                    // state-loss variant is used then; that transaction may be lost if the screen
                    // is later restored.
                    if (!_childFragmentManager.IsStateSaved)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.CommitAllowingStateLoss();
                    }
                }
                catch
                {

                }
            });
        }

        /// <summary>
        /// Runs on the caller's thread, not through RunOnUiThread. The provider clean-up runs
        /// before the removal, using the same commit rule as setup.
        /// </summary>
        public void HideCmsContent()
        {
            if (_cmsContentFragment is not null)
            {
                _fragmentProvider.CleanUpFormsPageFragment(_cmsContentFragment);
                var transaction = _childFragmentManager.BeginTransaction().Remove(_cmsContentFragment);
                if (!_childFragmentManager.IsStateSaved)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.CommitAllowingStateLoss();
                }
                // Cleared so a second call is a no-op and a later setup starts fresh.
                _cmsContentFragment = null;
            }
        }

    }
}
