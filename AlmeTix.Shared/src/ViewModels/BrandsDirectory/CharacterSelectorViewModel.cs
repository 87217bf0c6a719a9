using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace AlmeTix.Shared.ViewModels.BrandsDirectory
{
    /// <summary>
    /// The letters that have brands. Tapping one scrolls the list to its group; the letter of the
    /// group at the top of the list is the selected one.
    /// </summary>
    public class CharacterSelectorViewModel : BaseViewModel
    {
        private List<string> _letters = new List<string>();
        private string _selectedLetter;

        public CharacterSelectorViewModel(Action<int> scrollToGroup)
        {
            SelectLetterCommand = new Command<string>(letter =>
            {
                var index = Letters.IndexOf(letter);
                if (index >= 0)
                {
                    SelectedLetter = letter;
                    scrollToGroup(index);
                }
            });
        }

        public List<string> Letters
        {
            get => _letters;
            set => SetProperty(ref _letters, value);
        }

        public string SelectedLetter
        {
            get => _selectedLetter;
            set => SetProperty(ref _selectedLetter, value);
        }

        public ICommand SelectLetterCommand { get; }
    }
}
