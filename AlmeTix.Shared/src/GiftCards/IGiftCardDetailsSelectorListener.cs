/*
 * Callbacks to close, confirm recipient details, or add to bag with a side flag.
 */
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.GiftCards
{
    public interface IGiftCardDetailsSelectorListener
    {
        void ClosePopup();
        void ConfirmDetails(GiftCardRecipientDetails recipientDetails);
        void AddToBag(bool isSideAddToBagClicked);
    }
}
