using System.ComponentModel;
using AlmeTix.Shared.ViewModels.BrandsDirectory;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.BrandsDirectory
{
    /// <summary>
    /// A row of the directory's letters, the selected one in bold. Tapping a letter runs the
    /// CharacterSelectorViewModel's SelectLetterCommand with it.
    /// </summary>
    public class CharacterSelectorView : ScrollingRowView<CharacterSelectorViewModel>
    {
        public CharacterSelectorView()
            : base(new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 }, nameof(CharacterSelectorViewModel.Letters))
        {
            BackgroundColor = Color.White;
            HeightRequest = 44;
        }

        protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnViewModelPropertyChanged(sender, e);
            if (e.PropertyName == nameof(CharacterSelectorViewModel.SelectedLetter))
            {
                foreach (var child in _row.Children)
                {
                    var label = (Label)child;
                    label.FontAttributes = label.Text == _viewModel.SelectedLetter ? FontAttributes.Bold : FontAttributes.None;
                }
            }
        }

        protected override void ShowItems()
        {
            _row.Children.Clear();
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
                _row.Children.Add(label);
            }
        }
    }
}
