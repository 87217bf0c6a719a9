/*
 * Shows a horizontal bar of departments and opens either a details page or a category menu for the
 * tapped one, depending on feature flags. OnCreate builds the layout manager, so it must run
 * before OnCreateView attaches it to the RecyclerView. The adapter is built from
 * ViewModel.Navigation.Departments with a padding measured from the item titles. Its
 * SelectedDepartmentChanged event feeds SelectDepartment, which routes to ShowNavigationDetails,
 * ShowNavigationMenuLayout or ClearSelection. The adapter is rebuilt when navigation is replaced,
 * when the configuration changes, and when the session's AppCookies change while the fragment is
 * resumed.
 */
using System.Threading.Tasks;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.NewMenuLayout;
using Next.Droid.Helpers;
using TelmeZo.Extensions;
using TelmeZo.Messages;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages.NewMenuLayout;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Math = System.Math;
using Activity = Android.App.Activity;
using Context = Android.Content.Context;
using TextView = Android.Widget.TextView;

namespace Next.Droid.Fragments.Common
{
	public class NavigationBarFragment : BaseViewModelFragment<NavigationViewModel>
	{
		/// <summary>
		/// Back-stack tag used both when navigating to the details fragment and when ClearSelection
		/// pops it, so the two must match.
		/// </summary>
		const string NavigationDetailsFragmentTag = "NavigationDetailsFragment";
		const string NmlCategoriesFragmentTag = "NmlCategoriesFragmentTag";

		/// <summary>
		/// Services are resolved when the fragment is constructed; GetRequiredService throws if a
		/// service is not registered, while the messenger hub uses GetService and is not required
		/// to be registered.
		/// </summary>
		private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
		private readonly IAndroidLabelStyleApplicator _styleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
		private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
		private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
		private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();
		private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetService<ITinyMessengerHub>();

		private RecyclerView recyclerView;
		private RecyclerView.LayoutManager layoutManager;

		private NavigationBarAdapter _adapter;
		private NavigationDetailsFragment navigationDetailsFragment;

		private NMLCategoriesFragment _nmlCategoriesFragment;

		/// <summary>
		/// Token from DoMessageSubscriptions; disposing it ends the NavigationBarChangeMessage
		/// subscription.
		/// </summary>
		private TinyMessageSubscriptionToken navigationBarChangeMessageToken;
		private OrientationDelegate orientationDelegate;

		protected override int LayoutResource
		{
			get { return Resource.Layout.fragment_navigation_bar; }
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			// The layout is reversed when the selected language is right-to-left, so the first
			// department sits at the reading start.
			layoutManager = new SmoothLinearLayoutManager(Activity, LinearLayoutManager.Horizontal, _clientSession.Country.SelectedLanguage.IsRightToLeft, 150f);
		}

		public void UpdateNavigationHighlight(Department department)
		{
			// With both NewMenuLayout and AndroidTabBar active, the bar never shows a highlight,
			// so the call does nothing.
			if (_featureService.IsFeatureActive("NewMenuLayout") && _featureService.IsFeatureActive("AndroidTabBar"))
				return;
			
			var adapter = _adapter;

			if (adapter != null)
			{
				if (department != null)
				{
					adapter.HighlightedDepartment = department;

					// The bar scrolls so the highlighted department is visible.
					int index = _adapter.Departments.IndexOf(department);

					layoutManager.ScrollToPosition(index);

					// Remembered so OnConfigurationChanged can restore a highlight when nothing is
					// selected; a null department clears the highlight but leaves this value
					// unchanged.
					adapter.PreviousDepartment = department;
				}
				else
				{
					adapter.HighlightedDepartment = null;
				}
			}
		}

		/// <summary>
		/// Jumps the bar to its last department; AnimateClearanceScrollBackAsync then smoothly
		/// returns it to the first one.
		/// </summary>
		private void AnimateClearanceScroll()
		{
			RecyclerView.State state = new RecyclerView.State();

			if (_adapter?.Departments != null)
			{
				layoutManager.ScrollToPosition(_adapter.Departments.Count - 1);
			}
		}

		private async Task AnimateClearanceScrollBackAsync()
		{
			RecyclerView.State state = new RecyclerView.State();
			// The 1300 ms wait leaves the jump to the end on screen before the smooth scroll back
			// to position 0 starts.
			await Task.Delay(1300);
			layoutManager.SmoothScrollToPosition(recyclerView, state, 0);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			recyclerView = view.FindViewById<RecyclerView>(Resource.Id.nav_header_recycler);
			recyclerView.SetLayoutManager(layoutManager);

			orientationDelegate = new OrientationDelegate(this.Context);
			orientationDelegate.Enable();

			// An adapter from an earlier view is reused and attached to the new RecyclerView; a
			// new one is built only once departments have loaded.
			if (_adapter == null)
				if (ViewModel?.Navigation?.Departments != null)
					CreateNewAdapter();

			if (_adapter != null)
				SetUpAdapter();

			AnimateClearanceScroll();
			// Not awaited, so the view is returned at once and the scroll back runs later.
			AnimateClearanceScrollBackAsync().FireAndForget();

			return view;
		}

		public override void OnResume()
		{
			// Subscribed in OnResume and removed in OnPause, so UpdateUI only runs while the
			// fragment is resumed; the two must stay paired or the handler is added twice.
			_clientSession.PropertyChanged += UpdateUI;
			base.OnResume();
		}

		public override void OnPause()
		{
			_clientSession.PropertyChanged -= UpdateUI;
			base.OnPause();
		}

		public override void OnStop()
		{
			base.OnStop();
		}

		protected void DoMessageSubscriptions()
		{
			navigationBarChangeMessageToken = _messengerHub.Subscribe<NavigationBarChangeMessage>(OnNavigationBarDepartmentChanged);
		}

		protected void DisposeMessageSubscriptions()
		{
			navigationBarChangeMessageToken.Dispose();
		}

		protected void OnNavigationBarDepartmentChanged(NavigationBarChangeMessage message)
		{
			// Assumes an adapter exists when a message arrives.
			_adapter.SelectedDepartment = message.NavigationCurrentDepartment;
		}

		protected void CreateNewAdapter()
		{
			// Padding is computed first because the adapter takes it at construction, and it
			// depends on the current departments and display width.
			float padding = CalcPrimaryNavItemPadding();
			_adapter = new NavigationBarAdapter(ViewModel?.Navigation?.Departments, padding);
			// Removing before adding keeps at most one SelectDepartment subscription on this
			// adapter.
			_adapter.SelectedDepartmentChanged -= SelectDepartment;
			_adapter.SelectedDepartmentChanged += SelectDepartment;
		}

		/// <summary>
		/// Removes the Android keyboard from the screen for smoother animations.
		/// </summary>
		private void HideKeyboard()
		{
			try
			{
				var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);

				if (inputMethodManager != null)
					if (((Activity)Activity).CurrentFocus?.WindowToken != null)
						inputMethodManager.HideSoftInputFromWindow(((Activity)Activity).CurrentFocus.WindowToken, HideSoftInputFlags.None);
			}
			catch (System.Exception ex)
			{
				// Failures are logged instead of thrown so the department selection that called
				// this carries on.
				_loggingProvider.TrackEvent(GetType().Name, ex.Message, methodName: nameof(HideKeyboard));
			}
		}

		protected void SelectDepartment(Department selectedDepartment)
		{
			HideKeyboard();

			// A null department means the user deselected, which closes whatever page is open.
			if (selectedDepartment != null)
			{
				if (_featureService.IsFeatureActive("NewMenuLayout"))
				{
					ShowNavigationMenuLayout(selectedDepartment);
				}
				else
				{
					ShowNavigationDetails(selectedDepartment);
				}
			}
			else
				ClearSelection();

			if (_featureService.IsFeatureActive("NewMenuLayout") && _featureService.IsFeatureActive("AndroidTabBar"))
			{
				// Deselect department since new menu overrides it
				ClearSelectedDepartment();
			}
		}

		protected void SetUpAdapter()
		{
			// Posted to the UI thread because callers include the AppCookies PropertyChanged
			// handler; the null item animator rebinds without change animations.
			Activity.RunOnUiThread(() =>
			{
				recyclerView.SetAdapter(_adapter);
				recyclerView.SetItemAnimator(null);
			});
		}

		private void UpdateUI(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			// Only an AppCookies change rebuilds the bar; other session properties are ignored.
			if (args.PropertyName == nameof(TelmeZo.Models.ClientSession.AppCookies))
			{
				CreateNewAdapter();
				SetUpAdapter();
			}
		}

		public void UpdateNavigation(Navigation navigation)
		{
			// The navigation is stored before rebuilding because CreateNewAdapter reads
			// departments and padding from the view model.
			ViewModel.Navigation = navigation;
			CreateNewAdapter();
			SetUpAdapter();
		}

		/// <summary>
		/// The adapter is rebuilt because its padding depends on the display width, which can
		/// change with rotation; the selection is copied across and the highlight is restored from
		/// it, or from PreviousDepartment when none is selected.
		/// </summary>
		public override void OnConfigurationChanged(Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);

			// Nothing to rebuild until departments are loaded and an adapter exists.
			if (_adapter == null)
				return;

			// Store the value of the selected department.
			Department selectedDepartment = _adapter.SelectedDepartment;

			// Recreate the Recyclerview adapter and reupdate the appropriate values.
			CreateNewAdapter();
			SetUpAdapter();

			_adapter.SelectedDepartment = selectedDepartment;

			if (selectedDepartment == null)
				UpdateNavigationHighlight(_adapter.PreviousDepartment);
			else
				UpdateNavigationHighlight(selectedDepartment);
		}

		/// <summary>
		/// Returns the horizontal padding per side of each item, at least 10dp in pixels. Example
		/// with density 2 (minPadding 20), four titles totalling 400px and a 1080px display:
		/// widthIfDefault = 400 + 4·40 = 560, paddingToIncrease = floor(520 / 8) = 65, retNum =
		/// floor((20 + 65) / 2) = 42, which passes the final clamp.
		/// </summary>
		protected float CalcPrimaryNavItemPadding()
		{
			float minPadding = TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Context.Resources.DisplayMetrics);
			float retNum = minPadding;

			if (ViewModel?.Navigation?.Departments != null)
			{
				int itemCount = ViewModel.Navigation.Departments.Count;
				float[] itemTextWidths = new float[itemCount];
				
				float menuItemsTotalWidth = 0.0f;

				for (int i = 0; i < itemCount; ++i)
				{
					TextView tempItem = new TextView(Context);
					_styleApplicator.ApplyStyle(tempItem, "PrimaryNavTitleStyle");
					tempItem.Text = ViewModel.Navigation.Departments[i].GetDisplayNameForPrimaryNav().ToTitleCase();
					// Measure(0, 0) passes unspecified specs, so MeasuredWidth is the text's
					// natural width in this style.
					tempItem.Measure(0, 0);

					itemTextWidths[i] = tempItem.MeasuredWidth;
					menuItemsTotalWidth += itemTextWidths[i];
				}

				float widthIfDefault = menuItemsTotalWidth + itemCount * (minPadding * 2);
				float displayWidth = Context.Resources.DisplayMetrics.WidthPixels;

				if (widthIfDefault < displayWidth)
				{
					float paddingToIncrease = (float)Math.Floor((double)((float)Math.Floor((double)(displayWidth - widthIfDefault)) / (itemCount * 2)));
					retNum = (float)Math.Floor((double)((minPadding + paddingToIncrease) / Context.Resources.DisplayMetrics.Density));
				}
				else
				{
					// The bar overflows the screen, so this searches for the largest padding at
					// which a department is cut off partway through its third character at the
					// screen edge.
					float widthIfShort = 0.0f;
					float suggestedPadding = minPadding;

					for (int i = 0; i < itemCount; ++i)
					{
						TextView tempItem1 = new TextView(Context);

						// Only compare potential paddings if each nav department title is at least 3 characters
						if (ViewModel.Navigation.Departments[i].Name.Length >= 3)
						{
							_styleApplicator.ApplyStyle(tempItem1, "PrimaryNavTitleStyle");
							tempItem1.Text = ViewModel.Navigation.Departments[i].Name.Substring(0, 3);
							tempItem1.Measure(0, 0);

							TextView tempItem2 = new TextView(Context);
							_styleApplicator.ApplyStyle(tempItem2, "PrimaryNavTitleStyle");
							// The third character alone; half its width is taken off so the cut
							// falls mid-character.
							tempItem2.Text = ViewModel.Navigation.Departments[i].Name.Substring(2, 1);
							tempItem2.Measure(0, 0);

							// Width of all earlier items with both paddings, plus this item's
							// leading padding and its first two and a half characters.
							widthIfShort = widthIfShort + minPadding + tempItem1.MeasuredWidth - (tempItem2.MeasuredWidth / 2);
							// Divisor i·2+1 counts two paddings for each earlier item plus this
							// item's leading one. Example: i = 0, minPadding 20, three characters
							// 60px, third 20px: widthIfShort = 70, increase = 1010, potential =
							// floor(1030 / 2) = 515.
							float paddingToIncrease = (float)Math.Floor((double)((float)Math.Floor((double)(displayWidth - widthIfShort)) / ((i * 2) + 1)));
							float potentialPadding = (float)Math.Floor((double)((minPadding + paddingToIncrease) / Context.Resources.DisplayMetrics.Density));
							// The search stops at the first candidate below the minimum, keeping
							// the last acceptable one; titles shorter than three characters add no
							// candidate.
							if (potentialPadding < minPadding)
							{
								break;
							}
							else
							{
								suggestedPadding = potentialPadding;
							}
						}
						// Advances past the full item, using the display-name width measured
						// above, before the next item is tried.
						widthIfShort = widthIfShort + (minPadding * 2) + itemTextWidths[i];
					}

					retNum = (float)Math.Floor((double)suggestedPadding);
				}
			}

			if (retNum < minPadding)
			{
				retNum = minPadding;
			}

			return retNum;
		}

		

		protected void ShowNavigationDetails(Department department)
		{
			// The first tap creates the details fragment and navigates to it under its tag; later
			// taps reuse it and only pass the new department.
			if (navigationDetailsFragment == null)
			{
				navigationDetailsFragment = new NavigationDetailsFragment();
				navigationDetailsFragment.DrawerIndicatorEnabled = false;

#pragma warning disable CS0618, CS0612
				(Activity as StartBaseActivity)?.Navigate(navigationDetailsFragment, true, false, NavigationDetailsFragmentTag, false, ValvaVexTab.None, true);
#pragma warning restore CS0618, CS0612

				navigationDetailsFragment.ViewModel.SetDepartmentAsync(department).FireAndForget();
				
			}
			else
			{
				// Show navigation details loading spinner
				UpdateLoadingSpinnerState(ViewStates.Visible);

				// Update details data before final rendering
				navigationDetailsFragment.ViewModel.SetDepartmentAsync(department).FireAndForget();

				// Hide navigation details loading spinner
				UpdateLoadingSpinnerState(ViewStates.Gone);
			}

			UpdateHighlight(department);
		}

		private void ShowNavigationMenuLayout(Department department)
		{
			// Opening from tablet navigation
			if (Activity is StartTabbedActivity activity)
			{
				_messengerHub.Publish(new NMLCategoryMessage(department, activity.GetActiveTab()));
			}
			// Opening from mobile navigation
			else if (_nmlCategoriesFragment == null)
			{
				_nmlCategoriesFragment = new NMLCategoriesFragment();
				_nmlCategoriesFragment.ViewModel.PopulateProperties(department);

#pragma warning disable CS0618, CS0612
				(Activity as StartBaseActivity)?.Navigate(_nmlCategoriesFragment, true, false, NmlCategoriesFragmentTag, false, ValvaVexTab.None, true);
#pragma warning restore CS0618, CS0612
			}
			else
			{
				_nmlCategoriesFragment.ViewModel.PopulateProperties(department);
			}

			int index = _adapter.Departments.IndexOf(department);
			layoutManager.ScrollToPosition(index);

			UpdateNavigationHighlight(department);
		}

		private void UpdateLoadingSpinnerState(ViewStates state)
		{
			// Runs on the main thread and does nothing when the details fragment or its spinner
			// view does not exist.
			_essentials.BeginInvokeOnMainThread(() =>
			{
				if (navigationDetailsFragment?.NavigationDetailsLoadingSpinnerView != null)
				{
					navigationDetailsFragment.NavigationDetailsLoadingSpinnerView.Visibility = state;
				}
			});
		}

		private void UpdateHighlight(Department department)
		{
			int index = _adapter.Departments.IndexOf(department);
			layoutManager.ScrollToPosition(index);

			UpdateNavigationHighlight(department);
		}

		public void ClearSelection()
		{
			if (navigationDetailsFragment != null)
			{
				// Cleared first so the next department tap creates and navigates to a fresh
				// details fragment.
				navigationDetailsFragment = null;

				if (Activity is StartPhoneActivity)
				{
					((StartPhoneActivity)Activity).SupportFragmentManager.PopBackStack(NavigationDetailsFragmentTag, 1);
					ClearSelectedDepartment();
					return;
				}
				else if (Activity is StartTabbedActivity)
				{
					ClearSelectedDepartment();
					((StartTabbedActivity)Activity).OnBackPressed();
					return;
				}
			}
			else if (_nmlCategoriesFragment != null)
			{
				// The categories fragment is only closed on the phone activity; elsewhere its
				// reference and state are kept.
				if (Activity is StartPhoneActivity)
				{
					((StartPhoneActivity)Activity).SupportFragmentManager.PopBackStack(NmlCategoriesFragmentTag, 1);
					_nmlCategoriesFragment = null;

					// Synchronise the views in case user navigated from View All CLP
					SynchroniseToolbarAndMegaNav();
					ClearSelectedDepartment();
				}
			}
		}

		private void ClearSelectedDepartment()
		{
			// Safe to call before any departments have loaded.
			if (_adapter == null)
				return;

			// Clears the adapter's selection and then its highlight; the highlight call itself
			// does nothing while both menu flags are active.
			if (_adapter.SelectedDepartment != null)
				_adapter.SelectedDepartment = null;

			UpdateNavigationHighlight(null);
		}
	}
}
