/*
 * Supplies fixed layout sizes and display flags. Each member is virtual, so a derived provider can
 * change one value and inherit the rest.
 */
namespace AlmeTix.Shared.Providers
{
    public class ValueProvider : AlmeTix.Shared.Providers.Interfaces.IValueProvider
    {
        public virtual bool PDPSelectedBandAndCupSizeShownInHeader => true;

        public virtual float GetPLPItemDetailHeight() => 118f;

        public virtual float GetPLPSaleItemDetailHeight() => 118f;

        /// <summary>
        /// Suit item details get 152, against 118 for normal and sale items, which share one value.
        /// </summary>
        public virtual float GetPLPSuitItemDetailHeight() => 152f;

        public virtual float GetPLPSectionBreakHeight() => 30f;

        public virtual bool GetPDPAddToBagHasPrice() => true;

        public virtual bool GetShouldApplySavedForLaterAttributedText() => true;

        public virtual int GetSizingGuideColumnCountPerPage() => 3;

        public virtual int GetFavouriteRemoveButtonWidth() => 69;

        public virtual int GetFavouriteCellSeparatorInset() => 15;

        public virtual int GetFavouriteItemCodeTopSpace() => 0;

        public virtual int GetFavouritesErrorUpdatingDescriptionLabelHeight() => 33;

        public virtual int GetFavouritesEmptyTableViewCellTopSpacing() => 16;
    }
}
