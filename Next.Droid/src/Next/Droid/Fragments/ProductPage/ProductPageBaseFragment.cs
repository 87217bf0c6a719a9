using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Adapters.ProductPage;
using Next.Droid.Fragments.Monetate;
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

        // The page's views; a page finds them in its own layout.
        protected ConstraintLayout RootConstraintLayout;
        protected NestedScrollView ProductPageScrollView;
        protected LinearLayout ProductPageDetails;
        protected LinearLayout StyleWithContainer;
        protected RecyclerView StyleWithRecycler;
        protected FrameLayout BannerContainer;
        protected MonetateBannerFragment BannerView;
        protected ProductPageImagePagerAdapter ImagePagerAdapter;

        /// <summary>
        /// Set when the device turned, so the image pager is rebuilt for the new orientation.
        /// </summary>
        protected bool ConfigurationChanged;

        /// <summary>
        /// The "style with" item selected when the list is first shown.
        /// </summary>
        protected int InitialSelectionIdx;

        /// <summary>
        /// The details (sizes, price, add to bag) of the product's options, one fragment per product shown.
        /// </summary>
        protected List<ProductPageDetailsFragment> ProductPageDetailsFragments { get; } = new List<ProductPageDetailsFragment>();

        protected ProductPageDetailsFragment LastProductPageDetailsFragment => ProductPageDetailsFragments.LastOrDefault();

        /// <summary>
        /// Adds the lead product's details under the pictures, once the content is there.
        /// </summary>
        protected void LoadProductOptions()
        {
            if (ProductPageDetails == null || ProductPageDetailsFragments.Count > 0)
            {
                return;
            }

            var fragment = new ProductPageDetailsFragment();
            var details = fragment.ViewModel;
            details.ItemNumber = ViewModel.LeadProductWithDash;
            details.Content = ViewModel.Content;
            details.LeadStyle = ViewModel.LeadProductStyle;
            details.SpreadImageUrl = ViewModel.SpreadImageUrl;
            details.ClearanceItemInfoItem = ViewModel.ClearanceItemInfoItem;
            details.LeadProductWithDash = ViewModel.LeadProductWithDash;
            details.PageReference = ViewModel.PageReference;
            details.SearchTarget = ViewModel.SearchTarget;
            details.SetItems = ViewModel.SetItems;
            details.IsBrandedMarkdownItem = ViewModel.IsBrandedMarkdownItem;
            details.CustomisedItemEditType = ViewModel.CustomisedItemEditType;
            // The first fit, in the colour opened (else its first), as a fit chosen later is shown.
            details.ActiveSubStyle = details.LeadStyle?.SubStyle?.FirstOrDefault();
            details.ActiveCustomColor = details.ActiveSubStyle?.Colours?.FirstOrDefault(cc => string.Equals(cc.ItemNumber, details.LeadProductWithDash, StringComparison.OrdinalIgnoreCase))
                ?? details.ActiveSubStyle?.Colours?.FirstOrDefault();
            // A colour or fit chosen on the details changes the page's pictures.
            fragment.ColourSelectedCallback = UpdateActiveColour;
            fragment.SubStyleSelectedCallback = (subStyle, colour) =>
            {
                ViewModel.UpdateActiveSubStyle(subStyle);
                UpdateActiveColour(colour);
            };
            ProductPageDetailsFragments.Add(fragment);
            UpdateActiveColour(details.ActiveCustomColor);

            ChildFragmentManager.BeginTransaction().Add(ProductPageDetails.Id, fragment).Commit();
        }

        /// <summary>
        /// True when the view model found no content for the product.
        /// </summary>
        protected bool InitFailed => ViewModel.NoContentFound;

        public virtual void UpdateActiveColour(CustomColor colour)
        {
            ViewModel.UpdateActiveColour(colour);
            // The pictures are the colour's own.
            ViewModel.UpdateTitleAndImages();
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
