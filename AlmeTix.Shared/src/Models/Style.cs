/*
 * Product style model whose image URLs and formatted price are computed on each read from a client
 * session captured at construction. Both image URLs join the session's CDN address with Target
 * stripped of hyphens, and they come back empty when either one is missing. FormattedCost passes
 * Price to the session's currency. The obsolete parameterless constructor takes the session from
 * IoCContainer.Current instead.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Models
{
    public class ProductStyle
    {
        /// <summary>
        /// Read on every access of the derived properties, so later changes to its config show up.
        /// It must not be null.
        /// </summary>
        readonly IClientSession _clientSession;

        public ProductStyle(IClientSession clientSession)
        {
            _clientSession = clientSession;
            // Brand starts with this placeholder until something sets it.
            Brand = "Brand Label";
        }

        public List<Logo> Logos { get; set; } = new List<Logo>();

        /// <summary>
        /// Resolves IClientSession at construction, so it must be registered in the container
        /// first.
        /// </summary>
        [System.Obsolete("Use Style(IClientSession clientSession)")]
        public ProductStyle() : this(IoCContainer.Current.Resolve<IClientSession>())
        {
        }
        
        public string Composition { get; set; }
        // The product's information sections as the API sends them; DescriptionGenerator writes them out.
        public string Multibuy { get; set; }
        public string Measurements { get; set; }
        public string WashingInstructions { get; set; }
        public string CountryOfOrigin { get; set; }
        public string CareInstructions { get; set; }
        public string CompositionData { get; set; }
        public string TermsAndConditions { get; set; }
        public List<string> ProductInformationList { get; set; }
        public Dictionary<string, string> Links { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string StyleId { get; set; }
        public string Letter { get; set; }
        public string Name { get; set; }
        public string Brand { get; set; }
        /// <summary>
        /// Kept as a string and handed as is to FormattedPrice.
        /// </summary>
        public string Price { get; set; }
        /// <summary>
        /// The price before a markdown, one amount or a range.
        /// </summary>
        public string OriginalPrice { get; set; }
        public string ShortDescription { get; set; }
        /// <summary>
        /// The pattern a gift card message must match.
        /// </summary>
        public string MessageValidationString { get; set; }
        public List<SubStyle> SubStyle { get; set; }
        public GiftCardDeliveryOptions DeliveryOptions { get; set; }
        public List<System.DateTime> ExcludedDeliveryDates { get; set; }
        public string Target { get; set; }
        public string FitLabel { get; set; }
        public ShotMedia Media { get; set; }
        public string PageReference { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// E.g. Target "AB-123" with a CDN address gives that address plus
        /// /common/items/default/default/ItemImages/AltItemSearch/AB123.jpg.
        /// </summary>
        public string CollectionViewImageUrl
        {
            get
            {
                string urlString = string.Empty;
                if (string.IsNullOrEmpty(Target) == false)
                {
                    // Only AppConfig is null-checked; a null AppConfig or CdnUrl leaves the result
                    // empty.
                    if (string.IsNullOrEmpty(_clientSession.AppConfig?.CdnUrl) == false)
                    {
                        urlString = $"{_clientSession.AppConfig?.CdnUrl}/common/items/default/default/ItemImages/AltItemSearch/{Target.Replace("-", "")}.jpg";
                    }
                }

                return urlString;
            }
        }

        /// <summary>
        /// Same rule as CollectionViewImageUrl but under product/560, so "AB-123" ends in
        /// product/560/AB123.jpg.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                string urlString = string.Empty;
                if (string.IsNullOrEmpty(Target) == false)
                {
                    if (string.IsNullOrEmpty(_clientSession.AppConfig?.CdnUrl) == false)
                    {
                        urlString = $"{_clientSession.AppConfig?.CdnUrl}/common/items/default/default/ItemImages/product/560/{Target.Replace("-", "")}.jpg";
                    }
                }

                return urlString;
            }
        }

        public List<LegalWarningLogo> LegalWarningLogos { get; set; }

        /// <summary>
        /// Not guarded: ContentConfig and its Currency must be set before this is read, and it
        /// follows Price each time.
        /// </summary>
        public string FormattedCost => _clientSession.ContentConfig.Currency.FormattedPrice(Price);
        public IList<PriceHistory> PriceHistory { get; set; }

        public bool ComingSoon { get; set; }

        public bool IsDiscount { get; set; }
        public string Chain { get; set; }
        public string DDFulfiller { get; set; }
        public string Personalisation { get; set; }
        public string PersonalisedGiftTheme { get; set; }
        public string FulfilmentType { get; set; }
        public string Colour { get; set; }
        public string Department { get; set; }
    }
}
