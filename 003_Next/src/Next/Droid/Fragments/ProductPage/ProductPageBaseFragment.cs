using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.IntelligentRecommendations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace Next.Droid.Fragments.ProductPage
{
    /// <summary>
    /// Base of the product page's fragments (page, pictures, reviews): they share the product
    /// page view model, and a fragment that names no layout shows the product page one.
    /// </summary>
    public abstract class ProductPageBaseFragment : BaseViewModelFragment<ProductPageViewModel>
    {
        protected override int LayoutResource => Resource.Layout.ProductsPageFragment;

        /// <summary>
        /// Where the recommendation ribbons go; a page sets it from its own layout.
        /// </summary>
        protected LinearLayout RecommendationContainer { get; set; }

        /// <summary>
        /// True when the view model found no content for the product.
        /// </summary>
        protected bool InitFailed => ViewModel.NoContentFound;

        public virtual void UpdateActiveColour(CustomColor colour)
        {
            ViewModel.UpdateActiveColour(colour);
        }

        public virtual void ScrollToTop()
        {
        }

        /// <summary>
        /// Adds one ribbon fragment per recommendation list of the view model. Nothing is added
        /// when there is no data or the ribbons are already there.
        /// </summary>
        public virtual void LoadIntellRecommmendation()
        {
            if (ViewModel.IntelRecsItems == null || RecommendationContainer == null || RecommendationContainer.ChildCount > 0)
            {
                return;
            }

            var dipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
            var valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
            var viewModelProvider = Ioc.Default.GetRequiredService<IViewModelProvider>();
            var fragmentProvider = Ioc.Default.GetRequiredService<IFragmentProvider>();
            var transaction = ChildFragmentManager.BeginTransaction();

            foreach (MonetateRecommendationList rec in ViewModel.IntelRecsItems)
            {
                var recsRibbon = new LinearLayout(Context)
                {
                    Id = View.GenerateViewId(),
                    LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, dipConverter.GetPixelFromDips(valueProvider.GetIntelRecsRibbonHeight()), 1f),
                    DescendantFocusability = DescendantFocusability.BlockDescendants,
                };
                RecommendationContainer.AddView(recsRibbon);

                var viewModel = viewModelProvider.CreateViewModel<IRecommendationViewModel>();
                viewModel.InitViewModel(rec, "productDetailsPage");
                var fragment = fragmentProvider.CreateFragment<IRecommendationViewModel>(viewModel, Context);

                transaction.Add(recsRibbon.Id, fragment, rec.Title.component + "_pdp");
            }

            transaction.Commit();
        }
    }
}
