using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    /// <summary>
    /// The page's layout, built in code for this version of the page (RecommendationPage.xaml is
    /// another version's): a divider, the list's title, and its items either side by side in cells
    /// that LoadDataTemplate builds or, when the view model IsStacked, in the table that
    /// CreateRecommendationTableTemplate builds from StackedCellTemplateSelector. A tap anywhere on
    /// the page runs TapGestureRecognizer_Tapped.
    /// </summary>
    public partial class RecommendationPage
    {
        private Label TitleLabel;

        private RecommendationPage Root => this;

        private void InitializeComponent()
        {
            TitleLabel = new Label { Style = FindStyle("PdpIntelRecsTitleLabelStyle") };
            TitleLabel.SetBinding(Label.TextProperty, nameof(RecommendationViewModel.Title));
            TitleLabel.SetBinding(AutomationIdProperty, nameof(RecommendationViewModel.AutomationId));

            Resources = new ResourceDictionary
            {
                ["StackedCellTemplateSelector"] = new RecommendationCellTemplateSelector
                {
                    ProductCellTemplate = new DataTemplate(new RecommendationCellTemplate().LoadDataTemplate),
                    FindSimilarTemplate = new DataTemplate(CreateFindSimilarItemView)
                }
            };

            var items = new TemplatedContentView
            {
                ItemTemplateSelector = new RecommendationLayoutTemplateSelector
                {
                    HorizontalLayoutTemplate = new DataTemplate(CreateHorizontalItems),
                    StackedLayoutTemplate = CreateRecommendationTableTemplate()
                }
            };
            items.SetBinding(TemplatedContentView.ItemProperty, ".");

            var tap = new TapGestureRecognizer();
            tap.Tapped += TapGestureRecognizer_Tapped;
            GestureRecognizers.Add(tap);
            this.SetBinding(IsVisibleProperty, nameof(RecommendationViewModel.IsVisible));

            Content = new StackLayout
            {
                Children = { new BoxView { Style = FindStyle("PdpDivideStyle") }, TitleLabel, items }
            };
        }

        private View CreateHorizontalItems()
        {
            var items = new CollectionView
            {
                ItemsLayout = LinearItemsLayout.Horizontal,
                ItemTemplate = new DataTemplate(LoadDataTemplate)
            };
            items.SetBinding(ItemsView.ItemsSourceProperty, nameof(RecommendationViewModel.Items));
            items.SetBinding(HeightRequestProperty, new Binding("Metrics.CellHeight", source: Root));
            return items;
        }
    }
}
