using Xamarin.Forms;

namespace AlmeTix.Shared.FindSimilar
{
    /// <summary>
    /// The find-similar card at the end of an image carousel: the item's picture and an "Explore
    /// more" button that looks for similar items.
    /// </summary>
    public class FindSimilarCarouselPage : ContentPage
    {
        public FindSimilarCarouselPage()
        {
            var image = new Image { Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.FillAndExpand };
            image.SetBinding(Image.SourceProperty, nameof(FindSimilarCarouselViewModel.ImageUrl));
            var exploreMore = new Button { Text = "Explore more" };
            exploreMore.SetBinding(Button.CommandProperty, nameof(FindSimilarCarouselViewModel.ExploreMoreCommand));
            Content = new StackLayout { Children = { image, exploreMore } };
        }
    }
}
