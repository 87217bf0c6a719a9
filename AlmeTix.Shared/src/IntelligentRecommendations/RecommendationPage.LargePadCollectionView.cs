/*
 * Part of a view that shows recommendations in a horizontal collection and switches between a
 * large-pad and a small layout. Changing UseLargePad resizes the footer, header, spacer offsets
 * and collection height, and exchanges the empty-state images of the two cell template selectors.
 * The collection height is recomputed from the shared Metrics cell height both on that change and
 * after each layout pass, minus 40 on a see-more page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Controls.Horus;
using AlmeTix.Shared.Core.Models.Recommendations;
using AlmeTix.Shared.Core.Services.Google;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Features.Analytics;
using AlmeTix.Shared.Features.Recommendations.Models;
using AlmeTix.Shared.Graphics;
using AlmeTix.Shared.Services.IoC.Interfaces;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendationPage : ContentView
    {
        public static BindableProperty UseLargePadProperty =
           BindableProperty.Create(nameof(UseLargePad),
               typeof(bool),
               typeof(RecommendationPage),
               propertyChanged: UseLargePadChanged);



        /// <summary>
        /// Runs on every UseLargePad change and reads the new value back through the property, with
        /// IsSeeMorePage counting only when BindingContext is a BaseRecommendationPageModel whose
        /// flag is true.
        /// </summary>
        private static void UseLargePadChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is RecommendationPage page))
                return;

            page.recommendationsCollectionView.Footer = AlmeTix.Shared.Features.Recommendations.Models.RecommendationPageMetrics.FooterHeight(page.UseLargePad);
            var isSeeMorePage = (page.BindingContext as BaseRecommendationPageModel)?.IsSeeMorePage == true;
            // The top margin is 32 for the large layout or a see-more page and 24 otherwise.
            page.HeaderContainer.Margin = new Thickness(0, page.UseLargePad || isSeeMorePage ? 32 : 24, 0, 0);
            // Large layout gives offsets of 32 and 56; small gives 16 and 40.
            var whacSize = page.UseLargePad ? 32 : 16;
            page.LargeWhacOffset.HeightRequest = whacSize;
            page.SmallWhacOffset.HeightRequest = whacSize + 24;
            // The header shows its title, is lifted 48 and is 48 tall only for the large layout
            // with a header; otherwise it is an empty 8-high strip with no shift.
            page.HeaderView.Title = page.UseLargePad && !page.IsHeaderless ? "RECOMMENDED FOR YOU" : string.Empty;
            page.HeaderView.TranslationY = page.UseLargePad && !page.IsHeaderless ? -48 : 0;
            page.HeaderView.HeightRequest = page.UseLargePad && !page.IsHeaderless ? 48 : 8;
            page.removeOffset(isSeeMorePage ? 40 : 0);

            var emptyState = new RecommendationEmptyState();
            if (page.UseLargePad)
            {
                // Two temporaries hold the horizontal and presentation images, so the large layout
                // also exchanges the two selectors' images; each change of UseLargePad swaps them
                // again.
                var presentState = new RecommendationEmptyState();
                emptyState.Image = page.HorizontalCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage;
                presentState.Image = page.PresentationCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage;

                page.HorizontalCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage = presentState.Image;
                page.PresentationCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage = emptyState.Image;
            }
            else
            {
                var presentState = new RecommendationEmptyState();
                presentState.Image = page.HorizontalCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage;

                // In the small layout, the horizontal selector takes the presentation image and
                // the presentation selector takes the horizontal image.
                page.HorizontalCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage = page.PresentationCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage;
                page.PresentationCellTemplateSelector.EmptyStateDataTemplate.EmptyStateImage = presentState.Image;
            }
        }

        public bool UseLargePad
        {
            get => (bool)GetValue(UseLargePadProperty);
            set => SetValue(UseLargePadProperty, value);
        }


        private bool _isImpressionSent;
        private bool _isZoneEventSent;

        public RecommendationPage()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, which creates CollectionView.
            CollectionView.LayoutChanged += CollectionView_LayoutChanged;
        }

        private void CollectionView_LayoutChanged(object sender, System.EventArgs e)
        {
            // Reapplies the see-more reduction after every layout pass so the height follows later
            // Metrics changes.
            removeOffset((BindingContext as BaseRecommendationPageModel)?.IsSeeMorePage == true ? 40 : 0);
        }

        /// <summary>
        /// Sets the collection height to the metrics cell height minus offset; for example a cell
        /// height of 300 on a see-more page gives 260, and 300 otherwise.
        /// </summary>
        private void removeOffset(double offset)
        {
            // Nothing is done until Metrics is set.
            if (recommendationsCollectionView.Metrics is null)
                return;

            var size = recommendationsCollectionView.Metrics.CellHeight - offset;
            // Skipping an equal value leaves HeightRequest untouched, so repeated layout passes do
            // not reassign it.
            if (recommendationsCollectionView.HeightRequest == size)
                return;

            recommendationsCollectionView.HeightRequest = size;
        }

        private DataTemplate CreateRecommendationCollectionTemplate()
        {
            return new DataTemplate(() =>
            {
                // A horizontal grid with Span 1 keeps all items in a single row, and the
                // zero-width footer adds no trailing space.
                var collectionView = new CollectionView
                {
                    StyleId = "RecommendationCollectionView",
                    SelectionMode = SelectionMode.Single,
                    Margin = new Thickness(8, 0),
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                    ItemTemplate = HorizontalCellTemplateSelector,
                    AutomationId = "RecommendationContainer",
                    ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Horizontal) { Span = 1 },
                    Footer = new BoxView { WidthRequest = 0 }
                };

                collectionView.SetBinding(ItemsView.ItemsSourceProperty, "Items");
                // The height follows the Metrics cell height of the element named Root, with no
                // see-more reduction.
                collectionView.SetBinding(HeightRequestProperty, new Binding("Metrics.CellHeight", source: FindByName("Root")));
                collectionView.Effects.Add(new CollectionViewCellShiftFixRoutingEffect());

                return collectionView;
            });
        }
    }
}
