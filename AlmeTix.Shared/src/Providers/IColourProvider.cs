using System;
using Xamarin.Forms;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.Providers
{
    public interface IColourProvider
    {
        Color DefaultTintColor { get; }

        Color TabBarBackgroundColor { get; }

        Color PrimaryDivideColor { get; }

        Color PrimaryPushButtonTextColor { get; }

        Color PrimaryPushButtonBackgroundColor { get; }

        Color PrimaryLabelButtonTextColor { get; }

        Color BorderedPushButtonTextColor { get; }

        Color BorderedPushButtonBorderColor { get; }

        Color HeadingLabelTextColor { get; }

        Color InfoLabelTextColor { get; }

        Color InfoLabelBackgroundColor { get; }

        Color ShoppingBagHeaderBackgroundColour { get; }

        Color SpinnerOutlineTintColor { get; }

        Color SalePriceTextColor { get; }

        Color SpecialEventColor { get; }

        Color PLPActiveFilterIndicatorColour { get; }

        Color PDPOptionsAreaBackgroundColour { get; }

        Color ProductPriceTextColour { get; }

        Color ProductChipTextNormalColour { get; }

        Color ProductChipTextSelectedColour { get; }

        Color ProductChipTextDisabledColour { get; }

        Color ProductChipBorderNormalColour { get; }

        Color ProductChipBorderSelectedColour { get; }

        Color ProductChipBackgroundNormalColour { get; }

        Color ProductChipBackgroundSelectedColour { get; }

        Color QuickFiltersViewBackgroundColor { get; }

        Color SavedForLaterItemCellBackgroundColour { get; }

        Color ProductIsInStockColour { get; }

        Color AppHeaderBackgroundColor { get; }

        Color AppHeaderForegroundColor { get; }

        Color ItemInStockColour { get; }

        Color ItemDelayedColour { get; }

        Color ItemSoldOutColour { get; }

        Color ShoppingBagTotalItemsBackgroundColour { get; }

        Color ReviewRatingBarBackgroundColour { get; }

        Color ReviewRatingBarActiveColour { get; }

        System.Drawing.Color PrimaryColor();

        System.Drawing.Color SecondaryColor();

        System.Drawing.Color PrimaryDarkColour();

        System.Drawing.Color Grey100();

        System.Drawing.Color Grey200();

        System.Drawing.Color Grey300();

        System.Drawing.Color Grey500();

        System.Drawing.Color DarkGrey();
    }
}

