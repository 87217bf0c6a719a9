using AlmeTix.Shared.ViewModels.BrandsDirectory;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.BrandsDirectory
{
    /// <summary>
    /// A row of the active category's brand banners; tapping one runs LogoSelectedCommand with it.
    /// Hidden while there are none.
    /// </summary>
    public class LogosView : ScrollingRowView<LogosViewModel>
    {
        public LogosView()
            : base(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 8, Padding = new Thickness(16, 8) }, nameof(LogosViewModel.Logos))
        {
        }

        protected override void ShowItems()
        {
            _row.Children.Clear();
            var logos = _viewModel?.Logos;
            IsVisible = logos?.Count > 0;
            if (logos == null)
            {
                return;
            }
            foreach (var logo in logos)
            {
                var image = new Image { Source = logo.Image, HeightRequest = 60, Aspect = Aspect.AspectFit };
                image.GestureRecognizers.Add(new TapGestureRecognizer { Command = _viewModel.LogoSelectedCommand, CommandParameter = logo });
                _row.Children.Add(image);
            }
        }
    }
}
