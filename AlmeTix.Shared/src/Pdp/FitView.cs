using AlmeTix.Shared.Converters;
using AlmeTix.Shared.Models;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The fit chooser: its title, then a chip a fit, the chosen one filled.
    /// </summary>
    public class FitView : ContentView
    {
        public FitView()
        {
            var title = new Label();
            title.SetBinding(Label.TextProperty, nameof(FitComponentViewModel.Title));

            var chips = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 8 };
            BindableLayout.SetItemTemplate(chips, new DataTemplate(() =>
            {
                var chip = new Button { Padding = new Thickness(12, 0), BorderWidth = 1, BorderColor = Color.Black };
                chip.SetBinding(Button.TextProperty, "Item.Fit");
                chip.SetBinding(AutomationProperties.NameProperty, nameof(ItemViewModel<SubStyle>.AccessibilityLabel));
                chip.SetBinding(BackgroundColorProperty, nameof(ItemViewModel<SubStyle>.IsSelected),
                    converter: new BoolToObjectConverter { TrueValue = Color.Black, FalseValue = Color.White });
                chip.SetBinding(Button.TextColorProperty, nameof(ItemViewModel<SubStyle>.IsSelected),
                    converter: new BoolToObjectConverter { TrueValue = Color.White, FalseValue = Color.Black });
                chip.SetBinding(Button.CommandProperty, new Binding(nameof(FitComponentViewModel.SelectFitCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(FitComponentViewModel))));
                chip.SetBinding(Button.CommandParameterProperty, ".");
                return chip;
            }));
            chips.SetBinding(BindableLayout.ItemsSourceProperty, nameof(FitComponentViewModel.Fits));

            Content = new StackLayout
            {
                Padding = new Thickness(16, 8),
                Children = { title, new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = chips } }
            };
        }
    }
}
