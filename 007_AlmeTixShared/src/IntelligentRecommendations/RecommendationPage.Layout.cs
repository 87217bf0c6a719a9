using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    /// <summary>
    /// The page's layout, built in code for this version of the page (RecommendationPage.xaml is
    /// another version's): a divider, the list's title, and its items side by side in cells that
    /// LoadDataTemplate builds. A tap anywhere on the page runs TapGestureRecognizer_Tapped.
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

            var items = new CollectionView
            {
                ItemsLayout = LinearItemsLayout.Horizontal,
                ItemTemplate = new DataTemplate(LoadDataTemplate)
            };
            items.SetBinding(ItemsView.ItemsSourceProperty, nameof(RecommendationViewModel.Items));
            items.SetBinding(HeightRequestProperty, new Binding("Metrics.CellHeight", source: Root));

            var tap = new TapGestureRecognizer();
            tap.Tapped += TapGestureRecognizer_Tapped;
            GestureRecognizers.Add(tap);
            this.SetBinding(IsVisibleProperty, nameof(RecommendationViewModel.IsVisible));

            Content = new StackLayout
            {
                Children = { new BoxView { Style = FindStyle("PdpDivideStyle") }, TitleLabel, items }
            };
        }
    }
}
