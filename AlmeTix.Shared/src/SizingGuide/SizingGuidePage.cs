using System.Linq;
using Xamarin.Forms;

namespace AlmeTix.Shared.SizingGuide
{
    /// <summary>
    /// The sizing guide of an ISizingGuideViewModel: logo, fit picker, each table row by row (its
    /// cells' measurements in the selected fit), then how to measure.
    /// </summary>
    public class SizingGuidePage : ContentPage
    {
        public SizingGuidePage()
        {
            this.SetBinding(TitleProperty, nameof(ISizingGuideViewModel.Title));

            var logo = new Image { HeightRequest = 40, Aspect = Aspect.AspectFit };
            logo.SetBinding(Image.SourceProperty, "Logo.ImageUrl");

            var fit = new Picker { ItemDisplayBinding = new Binding(nameof(Models.SizeGuide.SizeGuideSwitch.Title)) };
            fit.SetBinding(Picker.ItemsSourceProperty, nameof(ISizingGuideViewModel.Switches));
            fit.SetBinding(Picker.SelectedItemProperty, nameof(ISizingGuideViewModel.CurrentSwitch));

            var tables = new StackLayout();
            BindableLayout.SetItemTemplate(tables, new DataTemplate(() =>
            {
                var title = new Label { FontAttributes = FontAttributes.Bold };
                title.SetBinding(Label.TextProperty, nameof(Models.SizeGuide.SizeGuideTable.Title));
                var rows = new StackLayout();
                rows.SetBinding(BindableLayout.ItemsSourceProperty, nameof(Models.SizeGuide.SizeGuideTable.Rows));
                BindableLayout.SetItemTemplate(rows, new DataTemplate(() => new SizingGuideRowView(this)));
                return new StackLayout { Children = { title, rows } };
            }));
            tables.SetBinding(BindableLayout.ItemsSourceProperty, nameof(ISizingGuideViewModel.SizeGuideTables));

            var measureHeader = new Label { FontAttributes = FontAttributes.Bold };
            measureHeader.SetBinding(Label.TextProperty, "MeasureInstructions.Header");
            var measureImage = new Image { Aspect = Aspect.AspectFit };
            measureImage.SetBinding(Image.SourceProperty, "MeasureInstructions.ImageUrl");
            var instructions = new StackLayout();
            BindableLayout.SetItemTemplate(instructions, new DataTemplate(() =>
            {
                var instructionTitle = new Label { FontAttributes = FontAttributes.Bold };
                instructionTitle.SetBinding(Label.TextProperty, nameof(Models.SizeGuide.HowToMeasureInstruction.Title));
                var description = new Label();
                description.SetBinding(Label.TextProperty, nameof(Models.SizeGuide.HowToMeasureInstruction.Description));
                return new StackLayout { Children = { instructionTitle, description } };
            }));
            instructions.SetBinding(BindableLayout.ItemsSourceProperty, "MeasureInstructions.Instructions");

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(16),
                    Children = { logo, fit, tables, measureHeader, measureImage, instructions }
                }
            };
        }

        /// <summary>
        /// Raised when the view model's selected fit changes, so the rows show its measurements.
        /// </summary>
        private event System.EventHandler FitChanged;

        private ISizingGuideViewModel _viewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _viewModel = BindingContext as ISizingGuideViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }

            FitChanged?.Invoke(this, System.EventArgs.Empty);
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ISizingGuideViewModel.CurrentSwitch))
            {
                FitChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// One table row: each cell's title, or its measurement in the page's selected fit.
        /// </summary>
        private class SizingGuideRowView : ContentView
        {
            private readonly SizingGuidePage _page;

            public SizingGuideRowView(SizingGuidePage page)
            {
                _page = page;
                _page.FitChanged += (s, e) => Update();
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                Update();
            }

            private void Update()
            {
                var row = BindingContext as Models.SizeGuide.SizingGuideRow;
                var fit = (_page.BindingContext as ISizingGuideViewModel)?.CurrentSwitch?.Value;
                var cells = new StackLayout { Orientation = StackOrientation.Horizontal };
                foreach (var cell in row?.Cells ?? Enumerable.Empty<Models.SizeGuide.SizingGuideCell>())
                {
                    var text = cell.Measurements != null && fit != null && cell.Measurements.TryGetValue(fit, out var measurement)
                        ? measurement
                        : cell.Title;
                    cells.Children.Add(new Label { Text = text, WidthRequest = 80, FontAttributes = row.IsHeader ? FontAttributes.Bold : FontAttributes.None });
                }

                Content = cells;
            }
        }
    }
}
