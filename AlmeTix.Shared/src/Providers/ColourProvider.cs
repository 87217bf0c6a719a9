/*
 * Supplies the app's colour palette to shared UI code through the IColourProvider contract. Most
 * colours are fixed RGB or hex values. The two app header colours instead depend on the platform
 * type, which the constructor reads once from the device information service. The parameterless
 * methods return System.Drawing colours, mostly matching shades of the Xamarin.Forms properties,
 * for callers that need that type.
 */
using System;

using Xamarin.Forms;

using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services;

namespace AlmeTix.Shared.Providers
{
    public class ColourProvider : IColourProvider
    {
        /// <summary>
        /// Set only in the constructor and read by the header colour getters on every access, so
        /// the provider reflects the platform as reported at construction.
        /// </summary>
        protected readonly PlatformType PlatformType;

        public Color DefaultTintColor { get; } = Color.FromRgb(37, 127, 57);

        public Color TabBarBackgroundColor { get; } = Color.Black;

        public Color PrimaryDivideColor { get; } = Color.FromRgb(213, 213, 213);

        public Color PrimaryPushButtonTextColor { get; } = Color.White;

        public Color PrimaryPushButtonBackgroundColor { get; } = Color.FromRgb(48, 167, 75);

        public Color PrimaryLabelButtonTextColor { get; } = Color.FromRgb(48, 167, 75);

        public Color BorderedPushButtonTextColor { get; } = Color.Black;

        public Color BorderedPushButtonBorderColor { get; } = Color.Black;

        public Color HeadingLabelTextColor { get; } = Color.Black;

        public Color InfoLabelTextColor { get; } = Color.Black;

        public Color InfoLabelBackgroundColor { get; } = Color.FromRgb(247, 247, 247);

        public Color ShoppingBagHeaderBackgroundColour { get; } = Color.FromRgb(237, 237, 237);

        public Color SpinnerOutlineTintColor { get; } = Color.FromRgb(48, 167, 75);

        public Color SalePriceTextColor { get; } = Color.FromRgb(251, 3, 23);

        public Color SpecialEventColor { get; } = Color.FromRgb(52, 2, 165);

        public Color PLPActiveFilterIndicatorColour { get; } = Color.FromRgb(48, 167, 75);

        public Color PDPOptionsAreaBackgroundColour { get; } = Color.FromRgb(247, 247, 247);

        public Color ProductPriceTextColour { get; } = Color.FromRgb(0, 0, 0);

        public Color ProductChipTextNormalColour { get; } = Color.FromRgb(0, 0, 0);

        public Color ProductChipTextSelectedColour { get; } = Color.FromRgb(0, 0, 0);

        public Color ProductChipTextDisabledColour { get; } = Color.FromRgb(199, 197, 197);

        public Color ProductChipBorderNormalColour { get; } = Color.FromRgb(199, 197, 197);

        public Color ProductChipBorderSelectedColour { get; } = Color.FromRgb(37, 127, 57);

        public Color ProductChipBackgroundNormalColour { get; } = Color.FromRgb(199, 197, 197);

        /// <summary>
        /// The int overload takes alpha on a 0 to 255 scale, so 13 gives about 13 / 255 ≈ 5%
        /// opacity, a faint green wash behind a selected chip.
        /// </summary>
        public Color ProductChipBackgroundSelectedColour { get; } = Color.FromRgba(48, 167, 75, 13);

        public Color QuickFiltersViewBackgroundColor { get; } = Color.FromRgb(30, 30, 30);

        public Color SavedForLaterItemCellBackgroundColour { get; } = Color.FromRgb(247, 247, 247);

        /// <summary>
        /// The hex string gives the same RGB (37, 127, 57) as DefaultTintColor and
        /// PrimaryDarkColour.
        /// </summary>
        public Color ProductIsInStockColour { get; } = Color.FromHex("257f39");

        public Color AppHeaderBackgroundColor
        {
            get
            {
                // Android gets a black header and iOS a white one.
                switch (PlatformType)
                {
                    case PlatformType.Android:
                        return Color.Black;
                    case PlatformType.iOS:
                        return Color.White;
                }

                // Any other platform type falls through to default(Color) instead of a platform
                // colour.
                return default;
            }
        }

        public Color AppHeaderForegroundColor
        {
            get
            {
                // Inverts the background choice per platform so header text stays black on white
                // or white on black.
                switch (PlatformType)
                {
                    case PlatformType.Android:
                        return Color.White;
                    case PlatformType.iOS:
                        return Color.Black;
                }

                return default;
            }
        }

        /// <summary>
        /// Unlike the auto-properties above, which are set once at construction, these
        /// expression-bodied getters build a new Color on each read.
        /// </summary>
        public Color ItemInStockColour { get => Color.FromHex("1A6461"); }

        public Color ItemDelayedColour { get => Color.FromHex("FFA500"); }

        public Color ItemSoldOutColour { get => Color.FromHex("FF1E00"); }

        public Color ShoppingBagTotalItemsBackgroundColour { get; }

        public Color ReviewRatingBarBackgroundColour { get => Color.FromRgb(234, 234, 234); }

        public Color ReviewRatingBarActiveColour { get => Color.FromRgb(251, 218, 28); }

        public ColourProvider(IDeviceInformationService deviceInformationService)
        {
            // The check runs before PlatformType is read, so a null argument fails immediately
            // with the parameter name.
            if (deviceInformationService is null)
            {
                throw new ArgumentNullException(nameof(deviceInformationService));
            }

            PlatformType = deviceInformationService.PlatformType;
        }

        /// <summary>
        /// primary #30a74b
        /// </summary>
        public System.Drawing.Color PrimaryColor()
        {
            // FromArgb with three arguments gives a fully opaque colour (alpha 255), matching
            // PrimaryPushButtonBackgroundColor.
            return System.Drawing.Color.FromArgb(48, 167, 75);
        }

        /// <summary>
        /// secondary #000000
        /// </summary>
        public System.Drawing.Color SecondaryColor()
        {
            return System.Drawing.Color.FromArgb(0, 0, 0);
        }

        /// <summary>
        /// #257f39
        /// </summary>
        public System.Drawing.Color PrimaryDarkColour()
        {
            // Same shade as DefaultTintColor and ProductChipBorderSelectedColour.
            return System.Drawing.Color.FromArgb(37, 127, 57);
        }

        /// <summary>
        /// #f7f7f7
        /// </summary>
        public System.Drawing.Color Grey100()
        {
            // Same shade as InfoLabelBackgroundColor and PDPOptionsAreaBackgroundColour.
            return System.Drawing.Color.FromArgb(247, 247, 247);
        }

        /// <summary>
        /// #eaeaea
        /// </summary>
        public System.Drawing.Color Grey200()
        {
            // Same shade as ReviewRatingBarBackgroundColour.
            return System.Drawing.Color.FromArgb(234, 234, 234);
        }

        /// <summary>
        /// #d1d1d1 
        /// </summary>
        public System.Drawing.Color Grey300()
        {
            return System.Drawing.Color.FromArgb(209, 209, 209);
        }

        /// <summary>
        /// #9e9e9e
        /// </summary>
        public System.Drawing.Color Grey500()
        {
            return System.Drawing.Color.FromArgb(158, 158, 158);
        }

        /// <summary>
        /// Colour(Hex): #1e1e1e
        /// </summary>
        public System.Drawing.Color DarkGrey()
        {
            // Same shade as QuickFiltersViewBackgroundColor.
            return System.Drawing.Color.FromArgb(30, 30, 30);
        }
    }
}
