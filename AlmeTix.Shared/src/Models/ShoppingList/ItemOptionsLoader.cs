using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Models.ShoppingList
{
    /// <summary>
    /// Fetches a shopping list item's sizes from the catalogue and keeps the chosen one. The end of
    /// a load is announced as a change of "_availableOptionsLoading", with CalledByAddToBag or
    /// CalledByFilterOutOfStockOptions saying what asked for it.
    /// </summary>
    public class ItemOptionsLoader : INotifyPropertyChanged
    {
        private bool _availableOptionsLoading;

        public event PropertyChangedEventHandler PropertyChanged;

        public ItemOptionInfo ItemOptionInfo { get; private set; } = new ItemOptionInfo();

        public List<ItemInfoOption> Sizes => ItemOptionInfo.Options ??= new List<ItemInfoOption>();

        public bool CalledByAddToBag { get; set; }

        public bool CalledByFilterOutOfStockOptions { get; set; }

        public bool AvailableOptionsLoading
        {
            get => _availableOptionsLoading;
            private set
            {
                _availableOptionsLoading = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(_availableOptionsLoading)));
            }
        }

        /// <summary>
        /// A failed lookup leaves no sizes; the chosen size is kept.
        /// </summary>
        public async Task LoadAvailableOptions(string itemNumber)
        {
            AvailableOptionsLoading = true;
            var selectedOption = ItemOptionInfo.SelectedOption;
            var response = await Ioc.Default.GetRequiredService<ITPCatalogueProvider>().GetItemOptionsFromItemCodeAsync(itemNumber);
            ItemOptionInfo = response?.ItemOptionInfo ?? new ItemOptionInfo { ItemNumber = itemNumber };
            ItemOptionInfo.ItemNumber ??= itemNumber;
            ItemOptionInfo.SelectedOption ??= selectedOption;
            AvailableOptionsLoading = false;
        }

        public ItemInfoOption DetailsForOptionCode(string optionCode) => Sizes.Find(o => o.OptionNumber == optionCode);
    }
}
