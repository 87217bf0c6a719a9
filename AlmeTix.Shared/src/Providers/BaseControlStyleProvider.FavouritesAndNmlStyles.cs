/*
 * Builds default style objects for the favourites screens and their alerts and notifications, the
 * intelligent recommendations collection, and the NML and department labels, as one part of the
 * partial BaseControlStyleProvider class. Each method is protected virtual and returns a newly
 * created style, so a subclass can replace one style without touching the others, and a caller
 * that changes a returned object does not affect later calls. The only shared inputs are
 * FontProvider and ColorResources, read on every call. No call order is required, but
 * GetFavouritesSignInButtonStyle returns whatever GetSigninButtonStyle produces.
 */
using Xamarin.Forms;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Resources;

namespace AlmeTix.Shared.Providers
{
    public partial class BaseControlStyleProvider: IControlStyleProvider
    {

        /// <summary>
        /// Only the background is set, taken from the divider colour, so this view draws as a plain
        /// coloured line or block.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesSavePermanentlyTitleBorderViewStyle()
        {
            return new ViewControlStyle()
            {
                BackgroundColor = ColorResources.OtherDividerColor,
            };
        }

        /// <summary>
        /// The text colour is fixed black rather than read from ColorResources, so a theme change
        /// to the primary text colour does not reach this label.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesSavePermanentlyDescriptionStyle()
        {
            var fontSize = 14;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = fontSize,
                TextColor = Color.Black,
                TextAlignment = TextAlignment.Center,
            };
        }

        /// <summary>
        /// The alert header background follows the theme's default background colour.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesAlertHeaderBackgroundViewStyle()
        {
            return new ViewControlStyle()
            {
                BackgroundColor = ColorResources.BackgroundDefaultColor,
            };
        }

        /// <summary>
        /// MakeInvisible is the only property set, so every other property keeps its default value.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesAlertHeaderBorderViewStyle()
        {
            return new ViewControlStyle()
            {
                MakeInvisible = true,
            };
        }

        /// <summary>
        /// The empty initializer leaves all properties at their defaults, and a subclass can
        /// override this method to style the dismiss image.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesAlertDismissImageViewStyle()
        {
            return new ViewControlStyle()
            {
            };
        }

        /// <summary>
        /// Only the line height of 18 and forced capitals are set, so font, size and colour keep
        /// the defaults of LabelControlStyle.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesAlertLabelStyle()
        {
            var lineHeight = 18;
            return new LabelControlStyle()
            {
                LineHeight = lineHeight,
                TextCase = TextCaseRequest.ForceCaps,
            };
        }
        /// <summary>
        /// As with the dismiss image, this returns a style with every property at its default.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesAlertLabelViewStyle()
        {
            return new ViewControlStyle()
            {
            };
        }

        /// <summary>
        /// Thickness built from the single value 4 gives a padding of 4 on all four sides.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesAlertDescriptionLabelStyle()
        {
            var fontSize = 14;
            var padding = 4;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = fontSize,
                TextColor = ColorResources.TextPrimaryColor,
                TextAlignment = TextAlignment.Center,
                Padding = new Thickness(padding),
            };
        }

        /// <summary>
        /// Bold 14 text on the primary main colour; no text colour is set, so it keeps its default.
        /// </summary>
        protected virtual ButtonControlStyle GetFavouritesNotificationContinueButtonStyle()
        {
            var fontSize = 14;
            var backgroundColor = ColorResources.PrimaryMainColor;
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Bold),
                FontSize = fontSize,
                BackgroundColor = backgroundColor,
            };
        }

        /// <summary>
        /// GetFavouritesCountTextLabelStyle below uses the same font, size and alignment and adds
        /// only the secondary text colour.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesTitleTextLabelStyle()
        {
            var fontSize = 16;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = fontSize,
                TextAlignment = TextAlignment.Start,
            };
        }

        protected virtual LabelControlStyle GetFavouritesCountTextLabelStyle()
        {
            var fontSize = 16;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = fontSize,
                TextColor = ColorResources.TextSecondaryColor,
                TextAlignment = TextAlignment.Start,
            };
        }

        /// <summary>
        /// Because this delegates, overriding GetSigninButtonStyle also changes the favourites
        /// sign-in button unless this method is overridden as well.
        /// </summary>
        protected virtual ButtonControlStyle GetFavouritesSignInButtonStyle()
        {
            return GetSigninButtonStyle();
        }

        /// <summary>
        /// Uses the constructor with named arguments instead of an object initializer, and the text
        /// colour comes from a fixed hex value rather than ColorResources.
        /// </summary>
        protected virtual ButtonControlStyle GetSigninButtonStyle()
        {
            return new ButtonControlStyle(
               FontProvider.GetFont(ValvaVexFontWeight.Medium),
               fontSize: 14,
               fontAttributes: FontAttributes.None,
               textColor: Color.FromHex("#257F39")
            );
        }
        /// <summary>
        /// A bar 2 units high filled with a fixed hex colour, the same value used for the header
        /// border in the next method.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesCountTitleBorderViewStyle()
        {
            var borderColor = Color.FromHex("#E6E6E6");
            var heightRequest = 2;
            return new ViewControlStyle()
            {
                BackgroundColor = borderColor,
                HeightRequest = heightRequest,
            };
        }

        /// <summary>
        /// Thickness takes left, top, right, bottom in that order, so (0, 0, 0, 2) puts 2 units of
        /// padding at the bottom only.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesCountHeaderBackgroundViewStyle()
        {
            var headerBackground = Color.White;
            var borderColor = Color.FromHex("#E6E6E6");
            return new ViewControlStyle()
            {
                BackgroundColor = headerBackground,
                BorderColor = borderColor,
                Padding = new Thickness(0, 0, 0, 2),
            };
        }

        /// <summary>
        /// Padding of 16 on every side and a line spacing of 4; LineBreakCanExpand is set to true.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesEmptyTableViewCellLabelStyle()
        {
            var fontSize = 14;
            var lineSpacing = 4;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = fontSize,
                TextAlignment = TextAlignment.Center,
                Padding = new Thickness(16),
                LineSpacing = lineSpacing,
                LineBreakCanExpand = true,
            };
        }

        /// <summary>
        /// The empty-cell background is a fixed hex colour, not a ColorResources value.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesEmptyTableViewCellViewStyle()
        {
            return new ViewControlStyle()
            {
                BackgroundColor = Color.FromHex("#F5F5F5"),
            };
        }

        /// <summary>
        /// The values match GetFavouritesTitleTextLabelStyle, but this is a separate method, so
        /// either one can be overridden on its own.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesOffTitleStyle()
        {
            var fontSize = 16;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = fontSize,
                TextAlignment = TextAlignment.Start,
            };
        }

        /// <summary>
        /// Padding of 18 on all sides with centred text; LineBreakCanExpand is set to true, and no
        /// colour is set.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesOffMessageStyle()
        {
            var fontSize = 14;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = fontSize,
                TextAlignment = TextAlignment.Center,
                Padding = new Thickness(18),
                LineBreakCanExpand = true,
            };
        }

        /// <summary>
        /// Thickness(0, 1, 0, 1) gives 1 unit at the top and bottom and none at the sides; the
        /// background follows the theme's info colour, while the border is a fixed hex value.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesNotificationBackgroundStyle()
        {
            var backgroundColor = ColorResources.InfoBackgroundColor;
            var borderColor = Color.FromHex("#c7c5c5");
            return new ViewControlStyle()
            {
                BackgroundColor = backgroundColor,
                BorderColor = borderColor,
                Padding = new Thickness(0, 1, 0, 1),
            };
        }

        /// <summary>
        /// Medium 14, start-aligned; no colour is set, so it keeps its default.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesNotificationTitleStyle()
        {
            var fontSize = 14;
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = fontSize,
                TextAlignment = TextAlignment.Start,
            };
        }

        /// <summary>
        /// Bold 14 with centred text; unlike the continue button, no background colour is set.
        /// </summary>
        protected virtual ButtonControlStyle GetFavouritesNotificationButtonStyle()
        {
            var fontSize = 14;
            var textAlignment = TextAlignment.Center;
            return new ButtonControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Bold),
                FontSize = fontSize,
                TextAlignment = textAlignment,
            };
        }

        /// <summary>
        /// Only the regular font and size 14 are set, so alignment, colour and padding keep their
        /// defaults.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesNotificationMessageStyle()
        {
            return new LabelControlStyle()
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Regular),
                FontSize = 14,
            };
        }

        /// <summary>
        /// The empty initializer gives a style with all defaults; subclasses can override this
        /// method to style the collection.
        /// </summary>
        protected virtual ViewControlStyle GetIntelligentRecommendationsCollectionViewStyle()
        {
            return new ViewControlStyle()
            {

            };
        }

        /// <summary>
        /// A fixed cell size of 120 wide by 253 high, with the single value 44 assigned to Margin.
        /// </summary>
        protected virtual ViewControlStyle GetIntelligentRecommendationsCollectionViewCellStyle()
        {
            var cellWidth = 120;
            var cellHeight = 253;
            var cellMargin = 44;
            return new ViewControlStyle()
            {
                WidthRequest = cellWidth,
                HeightRequest = cellHeight,
                Margin = cellMargin
            };
        }

        /// <summary>
        /// Medium 14 in the primary text colour with forced title case; GetDepartmentCellLabelStyle
        /// below returns the same values.
        /// </summary>
        protected virtual LabelControlStyle GetNMLCellLabelStyle()
        {
            return new LabelControlStyle
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = this.ColorResources.TextPrimaryColor,
                TextCase = TextCaseRequest.ForceTitleCase
            };
        }

        /// <summary>
        /// This is kept as its own virtual method, so department cells can be styled apart from NML
        /// cells.
        /// </summary>
        protected virtual LabelControlStyle GetDepartmentCellLabelStyle()
        {
            return new LabelControlStyle
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 14,
                TextColor = this.ColorResources.TextPrimaryColor,
                TextCase = TextCaseRequest.ForceTitleCase
            };
        }
        /// <summary>
        /// Size 15 with no TextCase, so the title's text is not forced into title case as the cell
        /// labels are.
        /// </summary>
        protected virtual LabelControlStyle GetNmlDepartmentTitleStyle()
        {
            return new LabelControlStyle
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 15,
                TextColor = this.ColorResources.TextPrimaryColor,
            };
        }

        /// <summary>
        /// Medium 16 in the primary text colour; alignment and padding keep their defaults.
        /// </summary>
        protected virtual LabelControlStyle GetNmlEmptyRecentSearchViewHeader()
        {
            return new LabelControlStyle
            {
                FontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Medium),
                FontSize = 16,
                TextColor = this.ColorResources.TextPrimaryColor,
            };
        }
    }
}
