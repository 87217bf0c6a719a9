/*
 * Enumerates the sale-event slot states, explicitly numbered zero to four.
 */
namespace AlmeTix.Shared.SaleEvent.Admin
{
    public enum SaleEventSlotStatus
    {
        NoActiveSlot = 0,
        ActivePreviewSlot = 1,
        ActiveShoppingSlot = 2,
        CountdownBannerSlot = 3,
        ExpiredShoppingSlot = 4
    }
}
