/*
 * Embeds a Xamarin.Forms brands directory page in an Android fragment. OnCreate builds a
 * BrandsDirectoryViewModel from the container. It starts the brand load for TargetUrl on a
 * background task while the Forms fragment is created on the main thread, and when both are done
 * LoadFormsView adds that fragment to brandsFragmentView. Two flags, one set when the brand load
 * ends and one when the page raises Appeared, hold back LoadingFinished until both are true.
 * OnStart re-adds the Forms fragment and OnStop removes it. A brand picked on the page returns
 * through SelectBrand, which publishes a category message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Next.Droid.Activities.Start;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels.AZBrands;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using TelmeZo.Infrastructure;

namespace Next.Droid.Fragments.AZBrands
{
	public class BrandsDirectoryFragment : BaseFragment, IBrandsDirectoryListener
	{
		protected override int LayoutResource => Resource.Layout.fragment_az_brands_directory;

		public override string Title => _stringProvider.GetAZBrandsTitle();

        public IBrandsDirectoryListener AZBrandingListener { get; set; }
        
        /// <summary>
        /// Read once in OnCreate when the brand load starts, so it must be set before the fragment
        /// is created.
        /// </summary>
        public string TargetUrl { get; set; }

		/// <summary>
		/// Uses the parent fragment's child manager when this fragment is nested, otherwise the
		/// activity's manager.
		/// </summary>
		private FragmentManager ActiveFragmentManager => ParentFragment?.ChildFragmentManager ?? Activity.SupportFragmentManager;
        private readonly IStringProvider _stringProvider;
        private readonly IFragmentProvider _fragmentProvider;
        private Fragment _formsFragment;
        private readonly ITranslationProvider _translationProvider;
		private Department _selectedDepartment;
		private List<Department> _departments;
		private Action<Department> _selectDepartment;
        private SingleChoiceDialogFragment _departmentDialog;
        private StartPhoneActivity _parentActivity;
        private BrandsDirectoryViewModel _brandsDirectoryViewModel;
        /// <summary>
        /// Invoked from OnCreate, so a handler assigned after creation never sees the start.
        /// </summary>
        public Action LoadingStarted;
        public Action LoadingFinished;
        private bool _formsLoadingFinished;
        private bool _contentLoadingFinished;

		public BrandsDirectoryFragment(IStringProvider stringProvider,ITranslationProvider translationProvider,IFragmentProvider fragmentProvider)
		{
            _stringProvider = stringProvider;
			_translationProvider = translationProvider;
            _fragmentProvider = fragmentProvider;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            SetAndroidFragmentOptions();

			EmbedFormsView();

            HidePrimaryNavigation = true;
		}

        private void LoadFormsView()
        {
            // Committing a transaction once state is saved throws, so the add is skipped while
            // detached or after state saving.
            if (!IsAdded || IsStateSaved)
            {
                return;
            }

            FragmentTransaction transaction = ActiveFragmentManager.BeginTransaction();
            // _formsFragment stays null until the Forms page is created; the IsAdded test stops a
            // second add when OnStart and the load continuation both get here.
            if (transaction != null && _formsFragment != null && !_formsFragment.IsAdded)
            {
                transaction.Add(Resource.Id.brandsFragmentView, _formsFragment, "AZBrandsFragment");
                transaction.Commit();
            }
        }

        public override void OnStart()
        {
            _parentActivity?.AddToolbarTitleText(Title);

            LoadFormsView();

            base.OnStart();
        }

        public override void OnStop()
        {
            // OnStop can run after state is saved, hence CommitAllowingStateLoss; removing here is
            // what lets OnStart add the page again.
            FragmentTransaction transaction = ActiveFragmentManager.BeginTransaction();
            if (transaction != null && _formsFragment != null)
            {
                transaction.Remove(_formsFragment);
                transaction.CommitAllowingStateLoss();
            }

            base.OnStop();
        }

        private void EmbedFormsView()
        {
            _brandsDirectoryViewModel = Ioc.Default.Construct<BrandsDirectoryViewModel>();

            _brandsDirectoryViewModel.Appeared += () =>
            {
                _formsLoadingFinished = true;
                TryInvokeFinishedLoading();
            };
            _brandsDirectoryViewModel.BrandsDirectoryListener = this;
            _brandsDirectoryViewModel.DisappearingEvent += OnDisappearing;

            LoadingStarted?.Invoke();
            // Task.Run keeps the brand load off the calling thread.
            Task.Run(LoadContentAndFormsView);
        }

        /// <summary>
        /// WhenAll waits for the brand load and the Forms fragment creation. The final continuation
        /// moves back to the UI thread, and Activity is null-checked because the fragment may be
        /// detached by then.
        /// </summary>
        private Task LoadContentAndFormsView()
        {
            return Task
                .WhenAll(_brandsDirectoryViewModel.LoadBrandsAsync(TargetUrl).ContinueWith(t =>
                {
                    // ContinueWith without options runs however the load ended, so the flag is
                    // also set when loading fails.
                    _contentLoadingFinished = true;
                    TryInvokeFinishedLoading();
                }), Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                    _formsFragment = _fragmentProvider.CreateFragment(_brandsDirectoryViewModel, Activity)
                ))
                .ContinueWith(t => Activity?.RunOnUiThread(LoadFormsView));
        }
        
        /// <summary>
        /// Called both from the Appeared handler and from the load continuation; whichever finishes
        /// second raises LoadingFinished.
        /// </summary>
        private void TryInvokeFinishedLoading()
        {
            if (_contentLoadingFinished && _formsLoadingFinished)
            {
                LoadingFinished?.Invoke();   
            }
        }

        private void OnDisappearing()
        {
            _parentActivity?.RemoveToolbarTitleText();
        }
        
		private void SetAndroidFragmentOptions()
		{
            // The title is also added again in OnStart.
            _parentActivity = Activity as StartPhoneActivity;
            _parentActivity?.AddToolbarTitleText(Title);
		}

		public void SelectBrand(string apiUrl)
		{
			// An empty or null URL does nothing, so the Forms page stays in place.
			if (string.IsNullOrEmpty(apiUrl))
			{
				return;
			}

            // The URL fills both of the first two message arguments; the Forms page is then
            // cleaned up and the toolbar title removed.
            MessageHub.Current.PublishAsync(new CategorySelectedMessage(apiUrl, apiUrl, null, SearchType.Category, null));
            _fragmentProvider.CleanUpFormsPageFragment(_formsFragment);
            _parentActivity?.RemoveToolbarTitleText();
		}

		public void NotifyDisappearing()
		{
		}
	}
}
