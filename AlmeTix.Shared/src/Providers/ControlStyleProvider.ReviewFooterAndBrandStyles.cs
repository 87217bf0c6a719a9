/*
 * Builds label and view style objects for the price history, social, web view, homepage footer,
 * reviews, sign-out bar, brand listing and bag screens. Each protected virtual method constructs a
 * new style on each call, taking fonts from FontProvider by weight, so a subclass can override a
 * single entry. Methods that switch on PlatformType give Android and iOS their own values and
 * return null for any other platform, so callers must handle a null style. The methods share only
 * FontProvider and PlatformType and can be called in any order.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Interfaces;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        /// <summary>
        /// The platforms differ in weight, size and alignment: Android gets thin, size 16 and
        /// Start, while iOS gets regular, size 13 and End. Editing one branch leaves the other
        /// unchanged.
        /// </summary>
        protected virtual LabelControlStyle GetPriceHistoryDateLabelControlStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Thin), 16f, FontAttributes.None, Color.Black, TextAlignment.Start),
                PlatformType.iOS => new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Regular), 13f, FontAttributes.None, Color.Black, TextAlignment.End),
                _ => null
            };
        }

        /// <summary>
        /// Android omits the alignment argument and so takes the constructor's default, while iOS
        /// passes Center explicitly.
        /// </summary>
        protected virtual LabelControlStyle GetSocialHeaderLabelControlStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Medium), 12f, FontAttributes.None, Color.Black),
                PlatformType.iOS => new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Medium), 12f, FontAttributes.None, Color.Black, TextAlignment.Center),
                _ => null
            };
        }

        protected virtual LabelControlStyle GetWebViewTitleLabelStyle()
        {
            return new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Medium), 16f, FontAttributes.None, Color.Black);
        }

        protected virtual LabelControlStyle GetHomepageFooterTextLabelStyle()
        {
            // The arguments are positional, so the colour is passed as null and the 8 sits in the
            // eighth slot; reordering the constructor's parameters would silently shift this
            // value.
            return new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Regular), 12f, FontAttributes.None, null, TextAlignment.Center, null,null, 8);
        }

        protected virtual LabelControlStyle GetReviewsTitleLabelStyle()
        {
            // Target-typed new resolves to LabelControlStyle from the return type, and 1.2f lands
            // in the seventh positional slot.
            return new(this.FontProvider.GetFont(FontWeight.Regular), 16f, FontAttributes.None, null, TextAlignment.Center, null, 1.2f);
        }
        
        protected virtual LabelControlStyle GetReviewsAverageReviewsLabelStyle()
        {
            return new(this.FontProvider.GetFont(FontWeight.Regular), 14f);
        }
        
        protected virtual LabelControlStyle GetReviewsRatingCountLabelStyle()
        {
            return new(this.FontProvider.GetFont(FontWeight.Regular), 14f);
        }
        
        protected virtual LabelControlStyle GetReviewBodyTextLabelStyle()
        {
            // As in the footer style, the value 5f depends on the eighth positional slot, with the
            // slots before it filled by null.
            return new(this.FontProvider.GetFont(FontWeight.Regular), 14f, FontAttributes.None, null, null, null, null, 5f);
        }
        
        protected virtual LabelControlStyle GetReviewUsernameLabelStyle()
        {
            return new(this.FontProvider.GetFont(FontWeight.Medium), 14f);
        }
        
        protected virtual LabelControlStyle GetReviewLocationLabelStyle()
        {
            // This is the only review label that sets an explicit hex colour.
            return new(this.FontProvider.GetFont(FontWeight.Regular), 12f, FontAttributes.None, Color.FromHex("515151"));
        }

        protected virtual ViewControlStyle GetSignOutBarViewStyle()
        {
            // Android gets a parameterless style object rather than null; only platforms other
            // than Android and iOS receive null.
            return PlatformType switch
            {
                PlatformType.Android => new ViewControlStyle(),
                PlatformType.iOS => new ViewControlStyle(height: 48),
                _ => null
            };
        }

        protected virtual ViewControlStyle GetSocialImageStyle()
        {
            // On iOS the image is fixed to a 24 by 24 square.
            return PlatformType switch
            {
                PlatformType.Android => new ViewControlStyle(),
                PlatformType.iOS => new ViewControlStyle(width: 24, height: 24),
                _ => null
            };
        }

        protected virtual ViewControlStyle GetSocialViewStyle()
        {
            return PlatformType switch
            {
                PlatformType.Android => new ViewControlStyle(),
                PlatformType.iOS => new ViewControlStyle(height: 58),
                _ => null
            };
        }

        protected virtual ViewControlStyle GetHomepageFooterViewStyle()
        {
            // This style does not depend on the platform, so every platform gets height 85,
            // including those that the switch-based methods map to null.
            return new ViewControlStyle(height: 85);
        }
        
        protected virtual LabelControlStyle GetAZBrandHeaderTitleStyle()
        {
            // The Android branch passes no font at all, unlike the item label style below.
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle(),
                PlatformType.iOS => new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Bold), 14f),
                _ => null
            };
        }

        protected virtual LabelControlStyle GetAZBrandItemLabelStyle()
        {
            // Both branches are identical, but the switch still returns null for any other
            // platform.
            return PlatformType switch
            {
                PlatformType.Android => new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Regular), 14),
                PlatformType.iOS => new LabelControlStyle(this.FontProvider.GetFont(FontWeight.Regular), 14),
                _ => null
            };
        }

        protected virtual ViewControlStyle GetAZBrandHeaderStyle()
        {
            // Only iOS sets the background colour and a height of 44.
            return PlatformType switch
            {
                PlatformType.Android => new ViewControlStyle(),
                PlatformType.iOS => new ViewControlStyle(backgroundColor: Color.FromHex("EFF0F1"), height:44),
                _ => null
            };
        }
        
        protected virtual LabelControlStyle GetBagOrderValueLabelControlStyle()
        {
            var regularFont = this.FontProvider.GetFont(FontWeight.Regular);
            // The named color argument skips the positional slots between size and colour instead
            // of filling them with null.
            return new(regularFont, 14f, color: Color.Black);
        }
        
        protected virtual LabelControlStyle GetBagExcludingDeliveryLabelControlStyle()
        {
            var regularFont = this.FontProvider.GetFont(FontWeight.Regular);
            // Same font and arguments as the order value style, but kept in a separate method so
            // each can be overridden on its own.
            return new(regularFont, 14f, color: Color.Black);
        }
    }
}
