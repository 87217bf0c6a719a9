/*
 * Supplies the style objects for product chip image cells, quick filter cells, sizing guide labels
 * and bullets, sub-category and mission item cells, and contingency screen labels, as protected
 * virtual factories on the shared style provider. Each call builds a fresh style object from
 * literal values plus colours from ColourProvider and fonts from FontProvider, so a subclass can
 * override any one method to restyle that element alone. Methods that switch on PlatformType yield
 * a style for Android and iOS and null for every other platform value. Methods without a switch
 * return a style on every platform.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        /// <summary>
        /// Selected chip image: a transparent fill, so only a 2-unit border in the provider's
        /// selected-border colour shows, rounded at radius 4. The colour comes from ColourProvider
        /// and is read each time the method runs.
        /// </summary>
        protected virtual ViewControlStyle GetProductChipImageCellSelectedStyle()
        {
            return new ViewControlStyle
                   (
                       backgroundColour: Color.Transparent,
                       borderThickness: new Thickness(2),
                       cornerRadius: 4,
                       borderColour: ColourProvider.ProductChipBorderSelectedColour
                   );
        }

        /// <summary>
        /// Unselected inner view: a white fill with zero border thickness, so the transparent
        /// border colour has no visible effect. The radius is 4, matching the outer selected style.
        /// </summary>
        protected virtual ViewControlStyle GetProductChipImageCellInnerViewNormalStyle()
        {
            return new ViewControlStyle
                   (
                       backgroundColour: Color.White,
                       borderThickness: new Thickness(0),
                       cornerRadius: 4,
                       borderColour: Color.Transparent
                   );
        }

        /// <summary>
        /// Selected inner view: a transparent fill with a 4-unit white border at radius 6. That is
        /// twice the outer selected border's thickness and a slightly larger radius than the
        /// outer's 4.
        /// </summary>
        protected virtual ViewControlStyle GetProductChipImageCellInnerViewSelectedStyle()
        {
            return new ViewControlStyle
                   (
                       backgroundColour: Color.Transparent,
                       borderThickness: new Thickness(4),
                       cornerRadius: 6,
                       borderColour: Color.White
                   );
        }

        /// <summary>
        /// The border colour equals the fill colour, both black, so the 1-unit border does not
        /// stand out from the background. Only the radius of 12 shapes the cell's outline.
        /// </summary>
        protected virtual ViewControlStyle GetQuickFilterCollectionViewCellStyle()
        {
            return new ViewControlStyle
                   (
                       backgroundColour: Color.Black,
                       borderThickness: new Thickness(1),
                       cornerRadius: 12,
                       borderColour: Color.Black
                   );
        }

        /// <summary>
        /// The Android and iOS branches build identical values: Medium weight, 14pt, black, title
        /// case forced. A change to one branch alone makes the two platforms differ. On any other
        /// PlatformType the discard arm returns null.
        /// </summary>
        protected virtual LabelControlStyle GetSizingTableTitleStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                            fontSize: 14.0F,
                                            colour: Color.Black,
                                            textCase: TextCaseRequest.ForceTitleCase
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                        fontSize: 14.0F,
                                        colour: Color.Black,
                                        textCase: TextCaseRequest.ForceTitleCase
                                    ),
                _ => null
            };
        }

        /// <summary>
        /// Gives exactly the same result as GetSizingTableTitleStyle: Medium, 14pt, black, forced
        /// title case. Overriding one method does not change the other.
        /// </summary>
        protected virtual LabelControlStyle GetSizingGuideHowToMeasureTitleStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                            fontSize: 14.0F,
                                            colour: Color.Black,
                                            textCase: TextCaseRequest.ForceTitleCase
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                        fontSize: 14.0F,
                                        colour: Color.Black,
                                        textCase: TextCaseRequest.ForceTitleCase
                                    ),
                _ => null
            };
        }

        /// <summary>
        /// Body text is Regular weight, 14pt, black. No textCase argument is passed, so the
        /// LabelControlStyle constructor's default applies, not the forced title case used by the
        /// guide titles above.
        /// </summary>
        protected virtual LabelControlStyle GetSizingGuideHowToMeasureTextStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                                            fontSize: 14.0F,
                                            colour: Color.Black
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                                        fontSize: 14.0F,
                                        colour: Color.Black
                                    ),
                _ => null
            };
        }

        /// <summary>
        /// Bullet numbers are Medium, 14pt, in white. The colour suits drawing them over the filled
        /// background from GetSizingGuideHowToMeasureBulletStyle. No text case is forced.
        /// </summary>
        protected virtual LabelControlStyle GetSizingGuideHowToMeasureBulletNumberStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                            fontSize: 14.0F,
                                            colour: Color.White
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                        fontSize: 14.0F,
                                        colour: Color.White
                                    ),
                _ => null
            };
        }

        /// <summary>
        /// Only font and size are set, Regular at 14pt. Colour, alignment and case are left to the
        /// LabelControlStyle constructor's defaults. There is no platform switch, so this never
        /// returns null.
        /// </summary>
        protected virtual LabelControlStyle GetSubCategoriesTableViewCellLabelStyle()
        {
            return new LabelControlStyle
                   (
                       fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                       fontSize: 14.0F
                   );
        }

        /// <summary>
        /// Centred Regular 14pt black text is returned on every platform, since no PlatformType
        /// check is made.
        /// </summary>
        protected virtual LabelControlStyle GetMissionItemLabelStyle()
        {
            return new LabelControlStyle
                   (
                       fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                       fontSize: 14.0F,
                       textAlignment: TextAlignment.Center,
                       colour: Color.Black
                   );
        }

        /// <summary>
        /// Only the background colour is set, the same hex value for Android and iOS. Border and
        /// radius keep ViewControlStyle's defaults. Other platforms get null.
        /// </summary>
        protected virtual ViewControlStyle GetSizingGuideHowToMeasureBulletStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new ViewControlStyle(backgroundColour: Color.FromHex("666666")),
                PlatformType.iOS => new ViewControlStyle(backgroundColour: Color.FromHex("666666")),
                _ => null
            };
        }

        /// <summary>
        /// Every property is left at ViewControlStyle's defaults. A new instance is still built on
        /// each call rather than shared.
        /// </summary>
        protected virtual ViewControlStyle GetSubCategoriesTableViewCellStyle() =>
            new ViewControlStyle();

        /// <summary>
        /// A white background is returned on every platform. It pairs with the black, centred text
        /// of GetMissionItemLabelStyle.
        /// </summary>
        protected virtual ViewControlStyle GetMissionItemCollectionViewCellStyle()
        {
            return new ViewControlStyle
                   (
                       backgroundColour: Color.White
                   );
        }

        /// <summary>
        /// The largest size in this set, 24pt Medium, centred and black. No text case is forced,
        /// unlike GetContingencyTitleLabelStyle.
        /// </summary>
        protected virtual LabelControlStyle GetContingencyTitleLargeLabelStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                            fontSize: 24.0F,
                                            textAlignment: TextAlignment.Center,
                                            colour: Color.Black
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Medium),
                                        fontSize: 24.0F,
                                        textAlignment: TextAlignment.Center,
                                        colour: Color.Black
                                    ),
                _ => null
            };
        }

        /// <summary>
        /// Regular weight at 16pt, centred and black, with ForceCaps. Text is shown in capitals
        /// whatever case it arrives in. This differs from the title-case requests used by the
        /// sizing titles.
        /// </summary>
        protected virtual LabelControlStyle GetContingencyTitleLabelStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                                            fontSize: 16.0F,
                                            textAlignment: TextAlignment.Center,
                                            colour: Color.Black,
                                            textCase: TextCaseRequest.ForceCaps
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Regular),
                                        fontSize: 16.0F,
                                        textAlignment: TextAlignment.Center,
                                        colour: Color.Black,
                                        textCase: TextCaseRequest.ForceCaps
                                    ),
                _ => null
            };
        }

        /// <summary>
        /// Light weight at 14pt, centred and black. It is the smaller of the two paragraph styles.
        /// </summary>
        protected virtual LabelControlStyle GetContingencyParagraph1LabelStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Light),
                                            fontSize: 14.0F,
                                            textAlignment: TextAlignment.Center,
                                            colour: Color.Black
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Light),
                                        fontSize: 14.0F,
                                        textAlignment: TextAlignment.Center,
                                        colour: Color.Black
                                    ),
                _ => null
            };
        }

        /// <summary>
        /// Differs from GetContingencyParagraph1LabelStyle only in size, 16pt against 14pt. The
        /// weight stays Light, so "Medium" in the name refers to size, not font weight. Like the
        /// other switched methods, it returns null outside Android and iOS.
        /// </summary>
        protected virtual LabelControlStyle GetContingencyParagraph1MediumLabelStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle
                                        (
                                            fontDescriptor: FontProvider.GetFont(FontWeight.Light),
                                            fontSize: 16.0F,
                                            textAlignment: TextAlignment.Center,
                                            colour: Color.Black
                                        ),
                PlatformType.iOS => new LabelControlStyle
                                    (
                                        fontDescriptor: FontProvider.GetFont(FontWeight.Light),
                                        fontSize: 16.0F,
                                        textAlignment: TextAlignment.Center,
                                        colour: Color.Black
                                    ),
                _ => null
            };
        }
    }
}
