/*
 * Callbacks to close, confirm delivery details, or add to bag with a side flag.
 */
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.GiftCards
{
    public interface IGiftCardDeliveryDetailsSelectorListener
    {
        void ClosePopup();
        void ConfirmDetails(GiftCardDeliveryDetails deliveryDetails);
        void AddToBag(bool isSideAddToBagClicked);
    }
}
