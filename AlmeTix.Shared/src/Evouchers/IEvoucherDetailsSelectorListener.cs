/*
 * Callbacks to close, confirm recipient details, or add to bag.
 */
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Evouchers;

public interface IEvoucherDetailsSelectorListener
{
    void ClosePopup();
    void ConfirmDetails(EvoucherRecipientDetails recipientDetails);
    void AddToBag(bool isSideAddToBagClicked);
}
