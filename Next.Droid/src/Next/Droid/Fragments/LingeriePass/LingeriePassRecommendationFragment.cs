/*
 * Shows a full-screen page whose content is a Xamarin.Forms view, embedded as a child fragment.
 * OnCreateView builds the view model from the service provider and hands it the message.
 * Initialisation then runs in the background, and afterwards the page asks the fragment provider,
 * on the main thread, for a fragment that wraps the view model. That fragment is added to
 * fullscreen_view_container, tagged with the page title. OnStart adds it again and OnStop removes
 * it, so it stays attached only while this page is started.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.LingeriePass;
using Xamarin.Forms;
using View = Android.Views.View;

namespace Next.Droid.Fragments.LingeriePass
{
    public class LingeriePassRecommendationFragment : BaseFragment
    {
        private readonly IFragmentProvider _fragmentProvider;
        private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();

        private Fragment _formsFragment;
        private LingeriePassRecommendationViewModel _viewModel;

        protected override int LayoutResource => Resource.Layout.fragment_swipeable_lingerie_pass;

        public override string Title => _viewModel?.PageTitle ?? string.Empty;

        /// <summary>
        /// A nested page uses its parent's child manager, otherwise the activity's manager, so adds
        /// and removes go to the same manager as the page itself.
        /// </summary>
        private FragmentManager ActiveFragmentManager =>
            ParentFragment?.ChildFragmentManager ?? Activity.SupportFragmentManager;

        /// <summary>
        /// Must be set before OnCreateView, which passes it to the view model.
        /// </summary>
        public LingeriePassRecommendationMessage LingeriePassRecommendationMessage { get; set; }
        /// <summary>
        /// Must be set by the host before the page resumes; OnResume calls it with the title.
        /// </summary>
        public Action<string> UpdateLingeriePassToolBarAndMegaNav { get; set; }

        public LingeriePassRecommendationFragment(IFragmentProvider fragmentProvider)
        {
            _fragmentProvider = fragmentProvider;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HidePrimaryNavigation = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _viewModel = _serviceProvider.Construct<LingeriePassRecommendationViewModel>();

            if (_viewModel is not null)
            {
                _viewModel.SetLingeriePassDetails(LingeriePassRecommendationMessage);
                // OnCreateView returns at once, and the Forms view appears only after InitAsync
                // finishes.
                InitializeFragmentAsync().FireAndForget();
            }

            return view;
        }

        private async Task InitializeFragmentAsync()
        {
            await _viewModel?.InitAsync();

            // Embedding touches fragments and views, so it is moved onto the main thread.
            await Device.InvokeOnMainThreadAsync(EmbedFormsView);
        }

        private void EmbedFormsView()
        {
            var activity = Activity;

            if (activity is null)
            {
                return;
            }

            _formsFragment = _fragmentProvider?.CreateFragment(_viewModel, activity);

            if (_formsFragment is not null)
            {
                activity.RunOnUiThread(LoadFormsView);
            }
        }

        private void LoadFormsView()
        {
            var transaction = ActiveFragmentManager.BeginTransaction();
            // A fragment already tagged with the title is removed first, so repeated loads keep a
            // single copy.
            var fragment = ActiveFragmentManager.FindFragmentByTag(Title);

            if (fragment is not null)
            {
                transaction.Remove(fragment);
            }

            // Nothing is added before the Forms fragment exists, while the activity is
            // finishing, or after state is saved (OnStart adds it again).
            if (transaction is not null && _formsFragment is not null && !Activity.IsFinishing
                && !ActiveFragmentManager.IsStateSaved)
            {
                transaction.Add(Resource.Id.fullscreen_view_container, _formsFragment, Title);
                transaction.Commit();
            }
        }

        public void BackPressed()
        {
            _viewModel.BackPressed();
        }

        public override void OnStart()
        {
            base.OnStart();

            LoadFormsView();
        }

        public override void OnStop()
        {
            base.OnStop();

            var transaction = ActiveFragmentManager.BeginTransaction();

            if (transaction is not null && _formsFragment is not null)
            {
                transaction.Remove(_formsFragment);

                // A normal commit is used while state is unsaved; otherwise the removal is
                // committed with possible state loss.
                if (!ActiveFragmentManager.IsStateSaved)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.CommitAllowingStateLoss();
                }
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            UpdateLingeriePassToolBarAndMegaNav(Title);
        }
    }
}
