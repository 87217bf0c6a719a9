/*
 * Builds the item template for a recommendations list: each item becomes a vertical stack showing
 * an image, title, description and price taken from the item's Feed. Tapping the stack runs the
 * item's own ItemSelectedCommand with the item itself as the parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Models.Monetate;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendationPage : ContentView
    {
        private static DataTemplate CreateProductItemTemplate()
        {
            // The factory runs each time a view is created for an item, so every item gets its own
            // controls, all bound against that item's BindingContext.
            return new DataTemplate(() =>
            {
                var image = new Image { Aspect = Aspect.AspectFit };
                image.SetBinding(Image.SourceProperty, "Feed.ProductImage");

                var title = new Label();
                title.SetBinding(Label.TextProperty, "Feed.ProductTitle");

                var description = new Label();
                description.SetBinding(Label.TextProperty, "Feed.Description");
                // Screen readers get the full description as help text.
                description.SetBinding(AutomationProperties.HelpTextProperty, "Feed.Description");

                var price = new Label();
                price.SetBinding(Label.TextProperty, "Feed.FormattedPrice");
                price.SetBinding(AutomationProperties.NameProperty, "Feed.FormattedPrice");

                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, "ItemSelectedCommand");
                // The "." path passes the whole bound item to the command, not just its Feed.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var layout = new StackLayout
                {
                    Children = { image, title, description, price }
                };
                // The tap sits on the layout, so a tap on any child fires it.
                layout.GestureRecognizers.Add(tap);
                return layout;
            });
        }
    }
}
