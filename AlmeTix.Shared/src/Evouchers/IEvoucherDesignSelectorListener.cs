/*
 * Callbacks to close, confirm a chosen colour, or add to bag.
 */
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Evouchers;

public interface IEvoucherDesignSelectorListener
{
    void ClosePopup();
    void ConfirmSelection(CustomColor selectedColor);
    void AddToBag(bool isSideAddToBagClicked);
}
