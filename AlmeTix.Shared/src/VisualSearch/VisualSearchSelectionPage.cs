using System.ComponentModel;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;

namespace AlmeTix.Shared.VisualSearch
{
    /// <summary>
    /// The visual search photo with a hotspot on each object found; tapping a hotspot or its label
    /// chooses that object. With nothing found, a notice shows under the photo.
    /// </summary>
    public class VisualSearchSelectionPage : ContentPage
    {
        private readonly VisualSearchHotspotContainer _container = new VisualSearchHotspotContainer();
        private readonly ImageWithSize _image = new ImageWithSize { Aspect = Aspect.AspectFit };
        private readonly Label _noRecordsLabel = new Label { Text = "Sorry, we couldn't find any items in this image.", HorizontalTextAlignment = TextAlignment.Center };
        private VisualSearchSelectionViewModel _viewModel;

        public VisualSearchSelectionPage()
        {
            _image.SetBinding(Image.SourceProperty, nameof(VisualSearchSelectionViewModel.ImageFilePath));
            _container.SetBinding(VisualSearchHotspotContainer.HasNoRecordsProperty, nameof(VisualSearchSelectionViewModel.HasNoRecords));
            _noRecordsLabel.SetBinding(IsVisibleProperty, nameof(VisualSearchSelectionViewModel.HasNoRecords));
            var loading = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            loading.SetBinding(ActivityIndicator.IsRunningProperty, nameof(VisualSearchSelectionViewModel.IsLoading));
            _container.Children.Add(_image);
            Content = new Grid { Children = { _container, loading } };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _viewModel = BindingContext as VisualSearchSelectionViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                _viewModel.InitAsync().FireAndForget();
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(VisualSearchSelectionViewModel.VisualSearchObjects))
            {
                Device.BeginInvokeOnMainThread(ShowHotspots);
            }
        }

        /// <summary>
        /// The image stays first, as the container lays the hotspots out over it.
        /// </summary>
        private void ShowHotspots()
        {
            _container.Children.Clear();
            _container.Children.Add(_image);
            foreach (var visualSearchObject in _viewModel.VisualSearchObjects)
            {
                var hotspot = new VisualSearchHotspot { VisualSearchObject = visualSearchObject, ShowPulseAnimation = true };
                hotspot.HotspotTapped += (s, e) => _viewModel.SelectObjectCommand.Execute(visualSearchObject);
                hotspot.HotspotLabelTapped += (s, e) => _viewModel.SelectObjectCommand.Execute(visualSearchObject);
                _container.Children.Add(hotspot);
            }

            _container.Children.Add(_noRecordsLabel);
        }
    }
}
