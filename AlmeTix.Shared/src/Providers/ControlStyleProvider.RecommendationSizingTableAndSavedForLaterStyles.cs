/*
 * Supplies the style objects for recommendation cells, "style with" cells, a sizing guide table,
 * bag item pickers and saved-for-later labels, as one part of the partial ControlStyleProvider.
 * Each protected virtual method builds a new LabelControlStyle, ViewControlStyle or
 * ButtonControlStyle on every call, taking fonts from FontProvider by weight and colours from
 * ColourProvider or fixed values. Some methods pick a font size from IdiomType. The sizing guide,
 * bag special event and saved-for-later item methods switch on PlatformType: they return a style
 * for Android and iOS and null for any other platform, so their callers must handle null.
 */
using AlmeTix.Shared.Contracts.Providers;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        protected virtual LabelControlStyle GetIntelligentRecommendationsCollectionViewCellRecommendationPriceLabelStyle()
        {
            // The price label uses Medium weight at size 14, while the title label below uses
            // Regular at 13.
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14);
        }

        protected virtual LabelControlStyle GetIntelligentRecommendationsCollectionViewCellRecommendationTitleLabelStyle()
        {
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 13, numberOfLines: 2, isTruncateHead: true);
        }

        protected virtual ViewControlStyle GetIntelligentRecommendationsCollectionViewCellSpacingStyle()
        {
            return new ViewControlStyle(widthRequest: 10);
        }

        protected virtual ViewControlStyle GetIntelligentRecommendationsTableViewCellStyle()
        {
            return new ViewControlStyle(marginAll: 20, borderThickness: new Thickness(0), borderColor: ColourProvider.PrimaryDivideColor);
        }

        protected virtual LabelControlStyle GetIntelligentRecommendationsTableViewCellTitleLabelStyle()
        {
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14);
        }

        protected virtual ViewControlStyle GetStyleWithCollectionViewCellStyle()
        {
            // The first three arguments are positional, so their meaning depends on the
            // ViewControlStyle constructor's parameter order. Only the width of 120 and the height
            // of 240 are named.
            return new ViewControlStyle(null, null, 44, widthRequest: 120, heightRequest: 240);
        }

        protected virtual LabelControlStyle GetStyleWithCollectionViewCellPriceLabelStyle()
        {
            // Phone gives 14 and Tablet gives 12. Any other idiom falls through to 14.
            var size = IdiomType == IdiomType.Phone ? 14 : IdiomType == IdiomType.Tablet ? 12 : 14;
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), size);
        }

        protected virtual LabelControlStyle GetStyleWithCollectionViewCellTitleLabelStyle()
        {
            // Phone gives 13 and Tablet gives 12. Any other idiom falls through to 13.
            var size = IdiomType == IdiomType.Phone ? 13 : IdiomType == IdiomType.Tablet ? 12 : 13;
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), size, numberOfLines: 1, isTruncateHead: true);
        }

        protected virtual ViewControlStyle GetStyleWithCollectionViewCellSpacingStyle()
        {
            return new ViewControlStyle(widthRequest: 10);
        }

        protected virtual ViewControlStyle GetStyleWithTableViewCellStyle()
        {
            // Xamarin's Thickness takes left, top, right, bottom, so only the top edge gets a
            // width of 1.
            return new ViewControlStyle(marginAll: 20, borderThickness: new Thickness(0, 1, 0, 0), borderColor: ColourProvider.PrimaryDivideColor);
        }

        protected virtual LabelControlStyle GetStyleWithTableViewCellTitleLabelStyle()
        {
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14);
        }

        protected virtual LabelControlStyle GetSizingGuideTableHeaderTextStyle()
        {
            // Both platform branches return the same bold black style at size 14. Any other
            // PlatformType yields null.
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Bold), 14, textColor: Color.Black);
                case PlatformType.iOS:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Bold), 14, textColor: Color.Black);

                default:
                    return null;
            }
        }

        protected virtual ViewControlStyle GetSizingGuideTableHeaderStyle()
        {
            switch (PlatformType)
            {
                // Android draws only the top and bottom borders, each with a width of 1.
                case PlatformType.Android:
                    return new ViewControlStyle(backgroundColor: Color.Transparent, borderThickness: new Thickness(0, 1, 0, 1), borderColor: Color.FromHex("d1d1d1"));
                // iOS adds side borders of 0.5 to the top and bottom widths of 1.
                case PlatformType.iOS:
                    return new ViewControlStyle(backgroundColor: Color.Transparent, borderThickness: new Thickness(0.5, 1, 0.5, 1), borderColor: Color.FromHex("d1d1d1"));

                default:
                    return null;
            }
        }

        protected virtual LabelControlStyle GetSizingGuideTableRowTextStyle()
        {
            // Row text matches the header's size and colour but uses Regular weight instead of
            // Bold.
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 14, textColor: Color.Black);
                case PlatformType.iOS:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 14, textColor: Color.Black);

                default:
                    return null;
            }
        }

        protected virtual LabelControlStyle GetBagSpecialEventLabel()
        {
            // The label colour comes from ColourProvider.SpecialEventColor on both platforms, and
            // other platforms get null.
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 10, textColor: ColourProvider.SpecialEventColor);
                case PlatformType.iOS:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 10, textColor: ColourProvider.SpecialEventColor);

                default:
                    return null;
            }
        }

        /// <summary>
        /// The size and quantity picker buttons are built separately with the same settings, so
        /// changing one leaves the other as it is.
        /// </summary>
        protected virtual ButtonControlStyle GetBagItemSizePickerButtonStyle()
        {
            return new ButtonControlStyle(
                fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                fontSize: 14,
                borderRadius: 4,
                borderWidth: 1,
                borderColor: Color.FromHex("#9E9E9E"));
        }

        protected virtual ButtonControlStyle GetBagItemQuantityPickerButtonStyle()
        {
            return new ButtonControlStyle(
                fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                fontSize: 14,
                borderRadius: 4,
                borderWidth: 1,
                borderColor: Color.FromHex("#9E9E9E"));
        }

        protected virtual LabelControlStyle GetSavedForLaterHeaderTitleLabelStyle()
        {
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, textColor: Color.Black);
        }

        protected virtual LabelControlStyle GetSavedForLaterItemTitleLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, textColor: Color.Black);
                case PlatformType.iOS:
                    return new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 14, textColor: Color.Black);

                default:
                    return null;
            }
        }

        protected virtual LabelControlStyle GetSavedForLaterNoItemsLabelStyle()
        {
            // This is the only label here that sets horizontal alignment, centring the empty-list
            // text.
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 14, textColor: Color.Black, horizontalTextAlignment: TextAlignment.Center);
        }

        protected virtual LabelControlStyle GetSavedForLaterDisclaimerLabelStyle()
        {
            // The disclaimer uses the smallest black text in the saved-for-later group, Regular
            // weight at size 12.
            return new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 12, textColor: Color.Black);
        }
    }
}
