using System.ComponentModel;
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.BrandsDirectory
{
    /// <summary>
    /// A row of the directory's letters, the selected one in bold. Tapping a letter runs the
    /// CharacterSelectorViewModel's SelectLetterCommand with it.
    /// </summary>
    public class CharacterSelectorView : ContentView
    {
        private readonly StackLayout _letters = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        private CharacterSelectorViewModel _viewModel;

        public CharacterSelectorView()
        {
            BackgroundColor = Color.White;
            HeightRequest = 44;
            Content = new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = _letters
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
            _viewModel = BindingContext as CharacterSelectorViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
            ShowLetters();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CharacterSelectorViewModel.Letters))
            {
                ShowLetters();
            }
            else if (e.PropertyName == nameof(CharacterSelectorViewModel.SelectedLetter))
            {
                foreach (var child in _letters.Children)
                {
                    var label = (Label)child;
                    label.FontAttributes = label.Text == _viewModel.SelectedLetter ? FontAttributes.Bold : FontAttributes.None;
                }
            }
        }

        private void ShowLetters()
        {
            _letters.Children.Clear();
            if (_viewModel == null)
            {
                return;
            }
            foreach (var letter in _viewModel.Letters)
            {
                var label = new Label
                {
                    Text = letter,
                    Padding = new Thickness(12, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = letter == _viewModel.SelectedLetter ? FontAttributes.Bold : FontAttributes.None
                };
                AutomationProperties.SetIsInAccessibleTree(label, true);
                label.GestureRecognizers.Add(new TapGestureRecognizer { Command = _viewModel.SelectLetterCommand, CommandParameter = letter });
                _letters.Children.Add(label);
            }
        }
    }
}
