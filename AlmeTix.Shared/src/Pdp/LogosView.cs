using System.Collections.Generic;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The active colour's legal and warning logos in a row, each with its description for screen
    /// readers.
    /// </summary>
    public class LogosView : ContentView
    {
        public LogosView()
        {
            var logos = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 8, Padding = new Thickness(16, 8) };
            BindableLayout.SetItemTemplate(logos, new DataTemplate(() =>
            {
                var image = new Image { HeightRequest = 40, Aspect = Aspect.AspectFit };
                image.SetBinding(Image.SourceProperty, nameof(LogoViewModel.ImageUrl));
                image.SetBinding(AutomationProperties.NameProperty, nameof(LogoViewModel.Description));
                return image;
            }));
            logos.SetBinding(BindableLayout.ItemsSourceProperty, nameof(LogosComponentViewModel.Logos));
            Content = new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = logos };
        }
    }
}
