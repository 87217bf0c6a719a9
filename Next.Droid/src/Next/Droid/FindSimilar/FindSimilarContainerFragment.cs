/*
 * Hosts a separately built fragment for a find-similar view model inside this fragment's own
 * layout. OnCreateView sets the title, asks the fragment provider to build the inner fragment and
 * finds the frame that will hold it. OnViewCreated then adds that fragment as a child into the
 * frame. OnDestroyView removes it, hands it back to the provider for clean-up and drops both
 * references, so each new view gets a fresh inner fragment. OnStart sets up the activity toolbar
 * for this page.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.FindSimilar;
using Next.Droid.Fragments;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid.FindSimilar
{
    public class FindSimilarContainerFragment : BaseFragment
    {
        private readonly ITranslationProvider _translationProvider;
        private readonly IFragmentProvider _fragmentProvider;
        private readonly FindSimilarViewModel _viewModel;

        /// <summary>
        /// Set only through the constructor; a null or empty value makes the page use the
        /// translated default title.
        /// </summary>
        private string _overrideTitle;
        /// <summary>
        /// Built in OnCreateView and added in OnViewCreated, so it must exist before
        /// AddFormsFragment runs.
        /// </summary>
        private Fragment _formsFragment;
        private FrameLayout _formsContainer;

        protected override int LayoutResource => Resource.Layout.fragment_braritra_form_modal;

        public FindSimilarContainerFragment(ITranslationProvider translationProvider, FindSimilarViewModel viewModel,
            IFragmentProvider fragmentProvider, string overrideTitle = null)
        {
            _translationProvider = translationProvider;
            _viewModel = viewModel;
            _fragmentProvider = fragmentProvider;
            _overrideTitle = overrideTitle;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            this.Title = string.IsNullOrEmpty(_overrideTitle) ? _translationProvider.Translate("Similar Items") : _overrideTitle;
            // The inner fragment is created here rather than in the constructor, so it is rebuilt
            // each time the view is recreated after OnDestroyView cleared it.
            _formsFragment = _fragmentProvider.CreateFragment(_viewModel, Context);
            _formsContainer = view.FindViewById<FrameLayout>(Resource.Id.activity_braritra_formsSubmissionFormContainer);

            return view;
        }

        public override void OnDestroyView()
        {
            if (_formsFragment != null)
            {
                // The child is removed before the provider cleans it up, so the provider never
                // works on a fragment that is still attached.
                var transaction = ChildFragmentManager.BeginTransaction();
                transaction.Remove(_formsFragment);
                // Allowing state loss lets the removal commit even after the activity has saved
                // its state, where a plain Commit would throw.
                transaction.CommitAllowingStateLoss();

                _fragmentProvider.CleanUpFormsPageFragment(_formsFragment);
            }

            // Clears any views left in the frame and drops the references, so a recreated view
            // starts empty.
            _formsContainer?.RemoveAllViews();
            _formsContainer = null;
            _formsFragment = null;

            base.OnDestroyView();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            AddFormsFragment();
        }

        public override void OnStart()
        {
            base.OnStart();

            this.ToolbarController?.SetToolbarTitle(this.Title, true);
            this.ToolbarController?.UpdateOrderTrackingVisibility(false);
            this.ToolbarController?.UpdateCogVisibility(false);
            this.ToolbarController?.UpdateDisplayHomeVisibility(true);
            this.ToolbarController?.CenterToolbarTitleText(false);
        }

        private void AddFormsFragment()
        {
            // If the layout has no frame with that id, nothing is added and the page stays empty.
            if (_formsContainer == null)
                return;

            var transaction = ChildFragmentManager.BeginTransaction();
            // The tag "FormsProductPage" lets the child manager find this inner fragment by name.
            transaction.Add(_formsContainer.Id, _formsFragment, "FormsProductPage");
            transaction.CommitAllowingStateLoss();
        }
    }
}
