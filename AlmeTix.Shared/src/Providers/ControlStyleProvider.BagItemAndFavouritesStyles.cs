using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        /// <summary>
        /// Bag item title style. On Android it uses size 16, start alignment and zero minimal
        /// padding; on iOS it uses size 14 and multiline text. The size, quantity and product code
        /// styles follow the same pattern, differing only in font weight, size and colour.
        /// </summary>
        protected virtual LabelControlStyle GetBagItemTitleLabelControlStyle()
        {
            // The switch has no case for platforms other than Android and iOS, so they get a null
            // font size, as they do for the alignment, multiline and padding arguments below. Add
            // a case here when adding a platform that needs a fixed size.
            var fontSize = PlatformType switch
            {
                PlatformType.Android => 16f,
                PlatformType.iOS => 14f,
                _ => null as float?
            };

            // The arguments are positional and are matched to constructor parameters by order
            // only. The inline labels are the only guide to what each one sets, so inserting or
            // dropping one shifts every later value onto a different setting.
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Medium),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                PlatformType is PlatformType.Android ? TextAlignment.Start : default(TextAlignment?),
                // Multiline text
                PlatformType is PlatformType.iOS ? true : default(bool?),
                // Minimal text padding
                PlatformType is PlatformType.Android ? 0 : default(float?));
        }

        /// <summary>
        /// Bag item size style. It is the same as the title style except that it uses the light
        /// font weight, so a change meant for every bag label has to be repeated in each of these
        /// methods.
        /// </summary>
        protected virtual LabelControlStyle GetBagItemSizeLabelControlStyle()
        {
            var fontSize = PlatformType switch
            {
                PlatformType.Android => 16f,
                PlatformType.iOS => 14f,
                _ => null as float?
            };

            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Light),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                PlatformType is PlatformType.Android ? TextAlignment.Start : default(TextAlignment?),
                // Multiline text
                PlatformType is PlatformType.iOS ? true : default(bool?),
                // Minimal text padding
                PlatformType is PlatformType.Android ? 0 : default(float?));
        }

        /// <summary>
        /// Bag item quantity style. Its values are currently identical to the size style, but it is
        /// kept separate so that a subclass can override either one on its own.
        /// </summary>
        protected virtual LabelControlStyle GetBagItemQuantityLabelControlStyle()
        {
            var fontSize = PlatformType switch
            {
                PlatformType.Android => 16f,
                PlatformType.iOS => 14f,
                _ => null as float?
            };

            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Light),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                PlatformType is PlatformType.Android ? TextAlignment.Start : default(TextAlignment?),
                // Multiline text
                PlatformType is PlatformType.iOS ? true : default(bool?),
                // Minimal text padding
                PlatformType is PlatformType.Android ? 0 : default(float?));
        }

        /// <summary>
        /// The product code is two points smaller than the other bag labels on each platform: 14
        /// against 16 on Android and 11 against 14 on iOS. It is also the only bag label with a
        /// fixed grey text colour.
        /// </summary>
        protected virtual LabelControlStyle GetBagItemProductCodeLabelControlStyle()
        {
            var fontSize = PlatformType switch
            {
                PlatformType.Android => 14f,
                PlatformType.iOS => 11f,
                _ => null as float?
            };

            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Light),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                Xamarin.Forms.Color.FromRgb(140, 140, 140),
                // Text alignment
                PlatformType is PlatformType.Android ? TextAlignment.Start : default(TextAlignment?),
                // Multiline text
                PlatformType is PlatformType.iOS ? true : default(bool?),
                // Minimal text padding
                PlatformType is PlatformType.Android ? 0 : default(float?));
        }

        /// <summary>
        /// The favourites cell label styles set only the font and size, and leave colour, alignment
        /// and multiline behaviour at null on every platform. The title and price labels are
        /// identical.
        /// </summary>
        protected virtual LabelControlStyle GetFavTableViewCellTitleLabelStyle()
        {
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Medium),
                // Font size
                14f,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?));
        }

        protected virtual LabelControlStyle GetFavTableViewCellPriceLabelStyle()
        {
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Medium),
                // Font size
                14f,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?));
        }

        /// <summary>
        /// At size 12, the item code is the smallest of the favourites cell labels.
        /// </summary>
        protected virtual LabelControlStyle GetFavTableViewCellItemCodeLabelStyle()
        {
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                12f,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?));
        }

        protected virtual ButtonControlStyle GetFavTableViewCellRemoveButtonStyle()
        {
            // The remove button shares the common bordered push button style. Any change to
            // GetBorderedPushButtonControlStyle also changes this button and the favourites error
            // button.
            return GetBorderedPushButtonControlStyle();
        }

        protected virtual LabelControlStyle GetFavTableViewCellSizeTextLabelStyle()
        {
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                14f,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?));
        }

        protected virtual ButtonControlStyle GetFavTableViewCellSizePickerTextButtonStyle()
        {
            // Besides the labelled values, two unlabelled Color? arguments and a trailing bool?
            // are passed as null. They keep their positions so that the lines max of 4, border
            // width 1 and border colour reach the right parameters.
            return new ButtonControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                14f,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                default(TextAlignment?),
                // Internal padding
                default(float?),
                // Corner radius
                default(float?),
                // Text case requests
                default(TextCaseRequest),
                // Text padding
                default(Thickness?),
                default(Color?),
                // Lines max
                4,
                // Border width
                1,
                Color.FromHex("#EAEAEA"), // Border color
                default(Color?),
                default(bool?));
        }

        protected virtual LabelControlStyle GetFavouritesSavePermanentlyTitleStyle()
        {
            var fontSize = 14f;
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Medium),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?));
        }

        protected virtual ViewControlStyle GetFavouritesSavePermanentlyTitleBackgroundViewStyle()
        {
            return new ViewControlStyle(
                // Background color
                Color.White);
        }

        /// <summary>
        /// This border view uses a solid background colour and no border settings, so the visible
        /// line comes from the view's fill colour.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesSavePermanentlyTitleBorderViewStyle()
        {
            return new ViewControlStyle(
                // Background color
                Color.FromHex("#AEAEB2"));
        }

        /// <summary>
        /// The save-permanently description is the only one of the save-permanently texts that is
        /// centred. The title above it uses the default alignment and the medium font weight.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesSavePermanentlyDescriptionStyle()
        {
            var fontSize = 14f;
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                TextAlignment.Center,
                // Multiline text
                default(bool?));
        }

        protected virtual LabelControlStyle GetFavouritesErrorUpdatingTitleLabelStyle()
        {
            var fontSize = 14f;
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?));
        }

        /// <summary>
        /// This uses the long LabelControlStyle overload so it can reach lines max, which is the
        /// last argument. Everything between the multiline flag and lines max is passed as null or
        /// Indifferent only to fill positions. Lines max here is 0, whereas the "favourites are
        /// full" text passes 4.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesErrorUpdatingDescriptionLabelStyle()
        {
            var fontSize = 14f;
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                Color.FromRgb(85, 77, 86),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?),
                // Line spacing
                default(float?),
                // Minimal text padding
                default(float?),
                default(float?),
                // Text case requests
                TextCaseRequest.Indifferent,
                // On attached listener selector color
                default(Color?),
                // Bold attached behavior flag
                default(bool?),
                // Tint color
                default(Color?),
                // Font size
                default(float?),
                // Minimum font size
                default(float?),
                // Text padding
                default(Thickness?),
                // Lines max
                0);
        }

        protected virtual ButtonControlStyle GetFavouritesErrorUpdatingButtonStyle()
        {
            // This is the same shared bordered push button style that the favourites remove button
            // uses.
            return GetBorderedPushButtonControlStyle();
        }

        protected virtual ButtonControlStyle GetFavouritesContinueShoppingButtonStyle()
        {
            var fontSize = 13f;

            // The same colour is passed as both the text colour and the tint colour, so they have
            // to be changed together to keep the button a single colour.
            return new ButtonControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Light),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                Color.FromHex("#196461"),
                // Text alignment
                default(TextAlignment?),
                // Internal padding
                default(float?),
                // Corner radius
                default(float?),
                // Text case requests
                TextCaseRequest.Indifferent,
                // Text padding
                default(Thickness?),
                default(Color?),
                // Lines max
                default(int?),
                // Border width
                default(int?),
                // Border color
                default(Color?),
                // Tint color
                Color.FromHex("#196461"),
                default(bool?));
        }
        
        /// <summary>
        /// This has the same argument layout as the error description style above, including the
        /// same text colour. Only lines max differs, at 4.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesAreFullDescriptionLabelStyle()
        {
            var fontSize = 14f;
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                Color.FromRgb(85, 77, 86),
                // Text alignment
                default(TextAlignment?),
                // Multiline text
                default(bool?),
                // Line spacing
                default(float?),
                // Minimal text padding
                default(float?),
                default(float?),
                // Text case requests
                TextCaseRequest.Indifferent,
                // On attached listener selector color
                default(Color?),
                // Bold attached behavior flag
                default(bool?),
                // Tint color
                default(Color?),
                // Font size
                default(float?),
                // Minimum font size
                default(float?),
                // Text padding
                default(Thickness?),
                // Lines max
                4);
        }

        /// <summary>
        /// The favourites title is explicitly start-aligned at size 16 in the medium font weight,
        /// on every platform.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesTitleTextLabelStyle()
        {
            var fontSize = 16f;
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Medium),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                TextAlignment.Start,
                // Multiline text
                default(bool?));
        }

        protected virtual LabelControlStyle GetFavouritesCountTextLabelStyle()
        {
            // The parameterless constructor leaves every setting to the constructor's defaults.
            // Unlike the sibling favourites labels, no font or size is applied here.
            return new LabelControlStyle();
        }

        /// <summary>
        /// The grey view is given only a colour and a minimal height of 2, so it reads as a thin
        /// divider line. The rotation and max height arguments are passed as null only to reach the
        /// min height position.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesCountTitleBorderViewStyle()
        {
            return new ViewControlStyle(
                // Background color
                Color.FromHex("#E6E6E6"),
                // Rotation X
                default(int?),
                // Rotation Y
                default(int?),
                // Rotation Z
                default(int?),
                // Rotation
                default(int?),
                // Max height
                default(float?),
                // Min height
                2f);
        }

        /// <summary>
        /// This is the only style here that sets the final text-has-shadow argument, so it needs
        /// the full argument list. It sets a minimal text padding of 4 and an 18 unit text padding
        /// on every side, while the remaining positions are passed as null or Indifferent.
        /// </summary>
        protected virtual LabelControlStyle GetFavouritesEmptyTableViewCellLabelStyle()
        {
            var fontSize = 14f;
            return new LabelControlStyle(
                // Font
                FontProvider.GetFont(FontWeight.Regular),
                // Font size
                fontSize,
                // Font attributes
                default(FontAttributes),
                // Text color
                default(Color?),
                // Text alignment
                TextAlignment.Center,
                // Multiline text
                default(bool?),
                // Line spacing
                default(float?),
                // Minimal text padding
                4f,
                default(float?),
                // Text case requests
                TextCaseRequest.Indifferent,
                // On attached listener selector color
                default(Color?),
                // Bold attached behavior flag
                default(bool?),
                // Tint color
                default(Color?),
                // Font size
                default(float?),
                // Minimum font size
                default(float?),
                // Text padding
                new Thickness(18d),
                // Lines max
                default(int?),
                // Text has shadow
                true);
        }

        /// <summary>
        /// This background colour belongs with the empty-cell label style above, which draws its
        /// centred text on top of it.
        /// </summary>
        protected virtual ViewControlStyle GetFavouritesEmptyTableViewCellViewStyle()
        {
            return new ViewControlStyle(
                // Background color
                Color.FromHex("#F5F5F5"));
        }

        /// <summary>
        /// None of these arguments are labelled. They follow the same order as the labelled
        /// ViewControlStyle call in GetFavouritesCountTitleBorderViewStyle: background colour,
        /// rotation X, rotation Y, rotation Z, rotation, max height, min height. Check that order
        /// before changing any of them.
        /// </summary>
        protected virtual ViewControlStyle GetIntelligentRecommendationsCollectionViewCellStyle()
        {
            return new ViewControlStyle(
                default(Color?),
                default(int?),
                44,
                default(int?),
                default(int?),
                120f,
                253f);
        }
    }
}
