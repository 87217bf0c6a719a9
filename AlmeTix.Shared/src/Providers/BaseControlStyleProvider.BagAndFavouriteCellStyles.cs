/*
 * Supplies the label, button and view style objects for bag rows (multi-buy offer,
 * collect-in-store header, item size, quantity and code, edit size and quantity) and for
 * favourites cells, as one part of the partial BaseControlStyleProvider. Each protected virtual
 * factory builds a new style object from a FontProvider font, a point size and a ColorResources or
 * fixed colour, so a subclass can override a single style without affecting the rest. Several
 * factories read PlatformType and pass iOS- or Android-specific values, using a null nullable
 * argument on any other platform. Nothing here writes state: results depend only on FontProvider,
 * ColorResources and PlatformType.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Resources;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class BaseControlStyleProvider: IControlStyleProvider
    {
        //-----------Bag Multi Buy-------------

        protected virtual LabelControlStyle GetBagMultiBuySpecialOfferHeaderLabelStyle()
        {
            // Only the colour sets this apart from the subtotal and collect-in-store header
            // styles. All three use Regular weight at 14 with Indifferent case, but this one uses
            // SuccessMainColor instead of TextPrimaryColor.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                14,
                default,
                ColorResources.SuccessMainColor,
                default,
                default,
                default,
                default,
                default,
                TextCaseRequest.Indifferent);
        }

        protected virtual LabelControlStyle GetBagMultiBuySubtotalLabelStyle()
        {
            // Arguments match GetBagCollectInStoreHeaderLabelStyle exactly, but because this is a
            // separate virtual method, overriding one leaves the other unchanged.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                14,
                default,
                ColorResources.TextPrimaryColor,
                default,
                default,
                default,
                default,
                default,
                TextCaseRequest.Indifferent);
        }

        //-----------Bag Collect in Store Header-------------

        protected virtual LabelControlStyle GetBagCollectInStoreHeaderLabelStyle()
        {
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                14,
                default,
                ColorResources.TextPrimaryColor,
                default,
                default,
                default,
                default,
                default,
                TextCaseRequest.Indifferent);
        }

        protected virtual LabelControlStyle GetBagCollectInStoreHeaderEmphasisLabelStyle()
        {
            // Differs from GetBagCollectInStoreHeaderLabelStyle only by Medium weight in place of
            // Regular; size 14, colour and Indifferent case are the same.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Medium),
                14,
                default,
                ColorResources.TextPrimaryColor,
                default,
                default,
                default,
                default,
                default,
                TextCaseRequest.Indifferent);
        }

        //----------------Bag Item-----------------

        protected virtual LabelControlStyle GetBagItemSizeLabelControlStyle()
        {
            // The three PlatformType conditionals give iOS TextAlignment.Start, true and 0 as the
            // fifth to seventh arguments. On Android each becomes a null nullable value, so
            // default(float?) yields null rather than 0. The trailing true fills the eighteenth
            // position, which the product-code style leaves at default.
            return new LabelControlStyle(FontProvider.GetFont(ValvaVexFontWeight.Regular),
                12,
                default,
                ColorResources.TextPrimaryColor,
                PlatformType == PlatformType.iOS ? TextAlignment.Start : default(TextAlignment?),
                PlatformType == PlatformType.iOS ? true : default(bool?),
                PlatformType == PlatformType.iOS ? 0 : default(float?),
                default,
                default,
                TextCaseRequest.Indifferent,
                default,
                default,
                default,
                default,
                default,
                default,
                default,
                true);
        }

        protected virtual LabelControlStyle GetBagItemQuantityLabelControlStyle()
        {
            // Of the platform-dependent arguments, only the sixth is set here (true on iOS, null
            // elsewhere); alignment and the float stay default, as does the eighteenth argument.
            return new LabelControlStyle(FontProvider.GetFont(ValvaVexFontWeight.Regular),
                12,
                default,
                ColorResources.TextPrimaryColor,
                default,
                PlatformType == PlatformType.iOS ? true : default(bool?),
                default,
                default,
                default,
                TextCaseRequest.Indifferent,
                default,
                default,
                default,
                default,
                default,
                default,
                default,
                default);
        }

        protected virtual LabelControlStyle GetBagItemEditSizeQtyLabelStyle()
        {
            // Passes only four arguments, so the constructor's remaining optional parameters keep
            // their defaults. GetFavTableViewCellSizeTextLabelStyle builds an identical Regular 14
            // TextSecondaryColor label.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                14,
                default,
                ColorResources.TextSecondaryColor);
        }

        protected virtual LabelControlStyle GetBagItemProductCodeLabelControlStyle()
        {
            // Uses the same iOS-only conditionals as the size label, but in TextSecondaryColor and
            // with the eighteenth argument left at default rather than true.
            return new LabelControlStyle(FontProvider.GetFont(ValvaVexFontWeight.Regular),
                12,
                default,
                ColorResources.TextSecondaryColor,
                PlatformType == PlatformType.iOS ? TextAlignment.Start : default(TextAlignment?),
                PlatformType == PlatformType.iOS ? true : default(bool?),
                PlatformType == PlatformType.iOS ? 0 : default(float?),
                default,
                default,
                TextCaseRequest.Indifferent,
                default,
                default,
                default,
                default,
                default,
                default,
                default,
                default);
        }

        protected virtual LabelControlStyle GetBagEditSizeLabelStyle()
        {
            // Light weight at 12 with no colour, so every later parameter takes the constructor's
            // optional value. GetBagEditQtyLabelStyle returns an equal configuration.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Light),
                (float)12);
        }

        protected virtual LabelControlStyle GetBagEditQtyLabelStyle()
        {
            // Same arguments as GetBagEditSizeLabelStyle; each call still returns its own new
            // instance.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Light),
                (float)12);
        }

        //--------------FavTableViewCell---------------

        protected virtual LabelControlStyle GetFavTableViewCellBrandLabelStyle()
        {
            // The only style in this file that passes ForceCaps instead of Indifferent. The colour
            // is the fixed Color.Black rather than a ColorResources entry, so it does not follow
            // changes made to ColorResources.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Medium),
                (float)14,
                default,
                Color.Black,
                default,
                default,
                default,
                default,
                default,
                TextCaseRequest.ForceCaps);
        }

        protected virtual LabelControlStyle GetFavTableViewCellTitleLabelStyle()
        {
            // Like the brand label, this uses fixed Color.Black, but at Regular weight and with no
            // case argument, so the constructor's default case handling applies.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                (float)14,
                default,
                Color.Black);
        }

        protected virtual LabelControlStyle GetFavReadMoreLabelStyle()
        {
            // The longest argument list here: Medium 12 in PrimaryMainColor, with twenty defaults
            // and Indifferent leading up to true in the twenty-first position.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Medium),
                (float)12,
                default,
                ColorResources.PrimaryMainColor,
                default,
                default,
                default,
                default,
                default,
                TextCaseRequest.Indifferent,
                default,
                default,
                default,
                default,
                default,
                default,
                default,
                default,
                default,
                default,
                true);
        }

        protected virtual LabelControlStyle GetFavTableViewCellLegalWarningStyle()
        {
            // Regular 12 in TextSecondaryColor, the same as the item code label below.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                (float)12,
                default,
                ColorResources.TextSecondaryColor);
        }

        protected virtual LabelControlStyle GetFavTableViewCellPriceLabelStyle()
        {
            // Medium 14 with no colour; GetFavouritesSavePermanentlyTitleStyle builds the same
            // configuration.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Medium),
                (float)14);
        }

        protected virtual LabelControlStyle GetFavTableViewCellItemCodeLabelStyle()
        {
            // Identical arguments to GetFavTableViewCellLegalWarningStyle.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                (float)12,
                default,
                ColorResources.TextSecondaryColor);
        }

        protected virtual ButtonControlStyle GetFavTableViewCellRemoveButtonStyle()
        {
            // The platform branches are nested ternaries. Android gets Thickness(10, 5, 10, 5) and
            // 20, iOS gets Thickness(9, 5, 9, 5) and 12, and any other PlatformType gets null for
            // both. The text colour and the final argument both use DefaultTextColor, with
            // Color.White and 1 between the platform values.
            return new ButtonControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Bold),
                (float)12,
                default,
                ColorResources.DefaultTextColor,
                TextAlignment.Center,
                default,
                default,
                TextCaseRequest.Indifferent,
                PlatformType == PlatformType.Android
                ? new Thickness(10, 5, 10, 5)
                : PlatformType == PlatformType.iOS
                ? new Thickness(9, 5, 9, 5)
                : default(Thickness?),
                Color.White,
                PlatformType == PlatformType.Android
                ? 20
                : PlatformType == PlatformType.iOS
                ? 12
                : default(int?),
                1,
                ColorResources.DefaultTextColor);
        }

        protected virtual LabelControlStyle GetFavTableViewCellSizeTextLabelStyle()
        {
            // Matches GetBagItemEditSizeQtyLabelStyle: Regular 14 in TextSecondaryColor.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                (float)14,
                default,
                ColorResources.TextSecondaryColor);
        }

        protected virtual ButtonControlStyle GetFavTableViewCellSizePickerTextButtonStyle()
        {
            // Named arguments skip every optional parameter between the third positional default
            // and borderWidth, giving a border of width 1 in ActionEnabledBorderColor and a
            // widthRequest of 20. All parameters not named here stay at their defaults.
            return new ButtonControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Regular),
                (float)14,
                default,
                borderWidth: 1,
                borderColor: ColorResources.ActionEnabledBorderColor,
                widthRequest: 20);
        }

        protected virtual LabelControlStyle GetFavTableViewCellInStockLabelStyle()
        {
            // Medium weight like the price label, but at 12 instead of 14, and with no colour.
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Medium),
                (float)12);
        }

        protected virtual LabelControlStyle GetFavouritesSavePermanentlyTitleStyle()
        {
            return new LabelControlStyle(
                FontProvider.GetFont(ValvaVexFontWeight.Medium),
                (float)14);
        }

        protected virtual ViewControlStyle GetFavouritesSavePermanentlyTitleBackgroundViewStyle()
        {
            // Sets only a background colour, by named argument; every other view style parameter
            // keeps its default.
            return new ViewControlStyle(backgroundColor: ColorResources.BackgroundDefaultColor);
        }
    }
}
