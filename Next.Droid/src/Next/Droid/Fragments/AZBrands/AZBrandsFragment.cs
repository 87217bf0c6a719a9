/*
 * Shows a brands screen made of a horizontal banner list and an expandable list of brand
 * directories, both built from the view model's AZBrandsContent. OnResume either builds the lists
 * straight away or, while that content is still null, shows a spinner and registers LoadViews as a
 * watcher on the AZBrandsContent property. OnPause removes that watcher and the toolbar title, so
 * each resume and pause stay paired. LoadViews creates both adapters and then attaches them on the
 * UI thread, and a configuration change only makes the category adapter recompute its columns.
 */
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Adapters.AZBrands;
using Next.Droid.Activities.Start;
using TelmeZo.ViewModels.AZBrands;
using Next.Droid.Helpers;
using Next.Droid.Platform.Enumerations;
using TelmeZo.Extensions;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Fragments.AZBrands
{
    public class AZBrandsFragment : BaseViewModelFragment<AZBrandsViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_brands;

        public override string Title => stringProvider.GetAZBrandsTitle();


        private readonly IStringProvider stringProvider;

        public AZBrandsFragment(IStringProvider stringProvider)
        {
            this.stringProvider = stringProvider;
        }

        protected AndroidX.RecyclerView.Widget.RecyclerView brandsBannerRecyclerView;
		protected ExpandableListView brandsCollectionRecyclerView;
		protected StartPhoneActivity parentActivity;
        protected ConstraintLayout routeContainer;

		protected BrandsCategoriesAdapter brandsCatAdapter;

		/// <summary>
		/// The host activity is cached as StartPhoneActivity; under any other activity it is null,
		/// which is why every toolbar call on it is null-conditional.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);            
			
			parentActivity = Activity as Next.Droid.Activities.Start.StartPhoneActivity;

			HidePrimaryNavigation = true;
		}

		/// <summary>
		/// The views found here are used by OnResume and LoadViews, so this has to run before
		/// either of them.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

            routeContainer = view.FindViewById<ConstraintLayout>(Resource.Id.routeContainer);
			brandsBannerRecyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.brandsRecyclerView);
			brandsCollectionRecyclerView = view.FindViewById<ExpandableListView>(Resource.Id.brandsCollectionRecyclerView);
			// Passing null removes the default expand and collapse arrow from each group row.
			brandsCollectionRecyclerView.SetGroupIndicator(null);
            brandsCollectionRecyclerView.SetHeaderDividersEnabled(false);

            return view;
		}

		public override void OnResume()
		{
			// OnPause removes the title, so it is added on each resume.
			parentActivity?.AddToolbarTitleText(Title);

			// Null content means loading has not finished: the spinner shows until the watcher
			// calls LoadViews, and that call removes the spinner again.
			if (ViewModel.AZBrandsContent == null)
			{
                routeContainer.AddNextLoadingSpinnerInCentre(NextLoadingSpinnerType.Default);
				ViewModel.WatchProperty("AZBrandsContent", LoadViews);                
            }
			else
			{
				LoadViews();
			}

			base.OnResume();
		}

        public override void OnPause()
        {            
            ViewModel.UnwatchProperty("AZBrandsContent", LoadViews);
            parentActivity?.RemoveToolbarTitleText();
            base.OnPause();
        }

        /// <summary>
        /// AZBrandsContent must be non-null here. The banner comes from the first category with
        /// IsActive set, and when none is active CategoryBanner is null.
        /// </summary>
        protected void LoadViews()
		{
            routeContainer.RemoveNextLoadingSpinner();

			var brandsBannerAdapter = new BrandsBannerAdapter
            {
                CategoryBanner = ViewModel.AZBrandsContent.BrandCategory.Find(bc => bc.IsActive)?.CategoryBanner,
                ItemSelectedCallback = ViewModel.BrandBannerSelected
            };

			brandsCatAdapter = new Next.Droid.Adapters.AZBrands.BrandsCategoriesAdapter(Context, activeAlphabet: ViewModel.AZBrandsContent.ActiveAlphabet,
				brandDirectories: ViewModel.AZBrandsContent.BrandDirectory,useLandscape: false, callbackAction: ViewModel.CategorySelected);

			// Attaching adapters and the layout manager inside RunOnUiThread keeps these view
			// changes on the UI thread, whichever thread called LoadViews.
			Activity.RunOnUiThread(() =>
			{
				if (brandsBannerAdapter != null)
				{
					brandsBannerRecyclerView.SetAdapter(brandsBannerAdapter);
				}

				LinearLayoutManager layoutManager = new LinearLayoutManager(Context)
				{
					Orientation = LinearLayoutManager.Horizontal
				};
                brandsBannerRecyclerView.SetLayoutManager(layoutManager);

				brandsBannerAdapter.NotifyDataSetChanged();

				if (brandsCatAdapter != null)
				{
					brandsCollectionRecyclerView.SetAdapter(brandsCatAdapter);
					// Invalidating makes the expandable list rebuild all of its groups from the
					// new adapter.
					brandsCatAdapter?.NotifyDataSetInvalidated();
				}
			});
		}

		/// <summary>
		/// Before the first LoadViews the adapter is null and nothing happens; afterwards the
		/// column count is recomputed for the new configuration and the list redrawn.
		/// </summary>
		public override void OnConfigurationChanged(Configuration newConfig)
		{
            brandsCatAdapter?.UpdateNumberOfColumns();
            brandsCatAdapter?.NotifyDataSetChanged();
		}
	}
}
