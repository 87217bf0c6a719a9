using System.ComponentModel;
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.BrandsDirectory
{
    /// <summary>
    /// A row of the active category's brand banners; tapping one runs LogoSelectedCommand with it.
    /// Hidden while there are none.
    /// </summary>
    public class LogosView : ContentView
    {
        private readonly StackLayout _logos = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 8, Padding = new Thickness(16, 8) };
        private LogosViewModel _viewModel;

        public LogosView()
        {
            Content = new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = _logos
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
            _viewModel = BindingContext as LogosViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
            ShowLogos();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LogosViewModel.Logos))
            {
                ShowLogos();
            }
        }

        private void ShowLogos()
        {
            _logos.Children.Clear();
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
                _logos.Children.Add(image);
            }
        }
    }
}
