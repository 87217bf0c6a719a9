/*
 * Per-item state for a shopping bag row while it is edited: the bag item, the chosen quantity and
 * option, and the quantities and options offered. LoadAvailableOptions loads the options
 * asynchronously.
 */
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Order;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.ViewModels.Interfaces
{
    public interface IShoppingBagItemViewModel
    {
        MobileShoppingBagItem BagItem { get; set; }
        bool Editing { get; set; }
        int SelectedQuantity { get; set; }
        string SelectedOptionNumber { get; set; }
        int[] AvailableQuantities { get; set; }
        List<ItemInfoOption> AvailableOptions { get; set; }
        string Currency { get; set; }
        bool IsBrandedMarkdownItem { get; }

        Task LoadAvailableOptions();

        void SendFirebaseDoneEditingEvent();
    }
}
