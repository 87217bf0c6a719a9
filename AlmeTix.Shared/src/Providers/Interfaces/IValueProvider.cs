

namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface IValueProvider
    {
        bool PDPSelectedBandAndCupSizeShownInHeader { get; }

        float GetPLPItemDetailHeight();

        float GetPLPSaleItemDetailHeight();

        float GetPLPSuitItemDetailHeight();

        float GetPLPSectionBreakHeight();

        bool GetPDPAddToBagHasPrice();

        bool GetShouldApplySavedForLaterAttributedText();

        int GetSizingGuideColumnCountPerPage();

        int GetFavouriteRemoveButtonWidth();

        int GetFavouriteCellSeparatorInset();

        int GetFavouriteItemCodeTopSpace();

        int GetFavouritesErrorUpdatingDescriptionLabelHeight();

        int GetFavouritesEmptyTableViewCellTopSpacing();
    }
}

