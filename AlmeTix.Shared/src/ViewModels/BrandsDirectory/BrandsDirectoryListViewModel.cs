using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AlmeTix.Shared.Models.AZBrands;
using AlmeTix.Shared.Models.BrandsDirectory;
using AlmeTix.Shared.ViewModels.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.ViewModels.BrandsDirectory
{
    /// <summary>
    /// The brands list grouped by letter, with the logos, department picker and letter selector
    /// shown above it. The letter selector and the list follow each other.
    /// </summary>
    public class BrandsDirectoryListViewModel : BaseViewModel, IAutoScrollableCollectionViewModel
    {
        private ObservableCollection<BrandLettersGroup> _brandLabelGroups = new ObservableCollection<BrandLettersGroup>();
        private string _firstCharacterVisible;
        private int _firstVisibleItemIndex;
        private int _scrollToGroupIndex;

        public BrandsDirectoryListViewModel(Action<string> selectBrand)
        {
            BrandLetterSelectionCommand = new Command<BrandLabelModel>(brand => selectBrand(brand?.ApiUrl));
            LogosViewModel = new LogosViewModel(selectBrand);
            DepartmentsViewModel = new DepartmentsViewModel();
            CharacterSelectorViewModel = new CharacterSelectorViewModel(index => ScrollToGroupIndex = index);
        }

        public ObservableCollection<BrandLettersGroup> BrandLabelGroups
        {
            get => _brandLabelGroups;
            private set => SetProperty(ref _brandLabelGroups, value);
        }

        /// <summary>
        /// The letter of the group at the top of the list, which the letter selector marks.
        /// </summary>
        public string FirstCharacterVisible
        {
            get => _firstCharacterVisible;
            set
            {
                if (SetProperty(ref _firstCharacterVisible, value))
                {
                    CharacterSelectorViewModel.SelectedLetter = value;
                }
            }
        }

        public int FirstVisibleItemIndex
        {
            get => _firstVisibleItemIndex;
            set => SetProperty(ref _firstVisibleItemIndex, value);
        }

        public int ScrollToGroupIndex
        {
            get => _scrollToGroupIndex;
            set => SetProperty(ref _scrollToGroupIndex, value);
        }

        public ICommand BrandLetterSelectionCommand { get; }

        public LogosViewModel LogosViewModel { get; }

        public DepartmentsViewModel DepartmentsViewModel { get; }

        public CharacterSelectorViewModel CharacterSelectorViewModel { get; }

        /// <summary>
        /// Each letter of ActiveAlphabet heads the brands of BrandDirectory at the same index. The
        /// category named "all" (any case) is the active one, whose banners the logos show.
        /// </summary>
        public void SetBrands(BrandsResponse brands)
        {
            var letters = brands?.ActiveAlphabet ?? new System.Collections.Generic.List<string>();
            BrandLabelGroups = new ObservableCollection<BrandLettersGroup>(letters
                .Select((letter, index) => new BrandLettersGroup(letter, brands.BrandDirectory?.ElementAtOrDefault(index)?.BrandLabels)));
            CharacterSelectorViewModel.Letters = letters;
            var activeCategory = brands?.BrandCategory?.FirstOrDefault(category => category.IsActive)
                                 ?? brands?.BrandCategory?.FirstOrDefault(category => category.Name?.ToLower() == "all");
            LogosViewModel.Logos = activeCategory?.CategoryBanner;
        }
    }
}
