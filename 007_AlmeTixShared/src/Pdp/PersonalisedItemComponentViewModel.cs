using System;
using System.Globalization;
using System.Text.RegularExpressions;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The personalisation configurator shown inline on the product page (PersonalisedItemView):
    /// the gateway for the product's kind (flowers, made to measure or personalised gifts), and the
    /// reading of the messages the configurator posts back, which are known by the names in
    /// PersonalisedItemConstants.
    /// </summary>
    public class PersonalisedItemComponentViewModel : BasePdpComponentViewModel
    {
        private static readonly Regex NumberPattern = new Regex(@"\d+(\.\d+)?");
        private readonly IAppValueProvider _valueProvider;

        public PersonalisedItemComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IAppValueProvider valueProvider)
            : base(context, loggingProvider)
        {
            _valueProvider = valueProvider;
        }

        public override bool IsVisible => Context?.Bag?.ShowPersonalisedItemCustomWebView ?? false;

        public string GatewayUrl =>
            string.Equals(Context?.LeadStyle?.FulfilmentType, "F", StringComparison.OrdinalIgnoreCase) ? _valueProvider.FlowersCustomGatewayUrl
            : Context?.IsMadeToMeasure == true ? _valueProvider.M2MCurtainsAndBlindsCustomGatewayUrl
            : _valueProvider.PersonalisedGiftsCustomGatewayUrl;

        /// <summary>
        /// Reads one message of the configurator. An add to cart puts the configured item (its
        /// "key = value;" lines, CustomItemModel) in the bag; a resize gives the frame's new
        /// height, the one number in the message.
        /// </summary>
        public PersonalisedItemCallbackResult FlowersJavascriptCallback(string data)
        {
            var result = new PersonalisedItemCallbackResult
            {
                IsFitting = data.Contains(PersonalisedItemConstants.FittingService),
                IsMeasurement = data.Contains(PersonalisedItemConstants.MeasurementService),
            };

            if (data.Contains(PersonalisedItemConstants.IFrameResize))
            {
                var height = NumberPattern.Match(data);
                result.IsFrameResize = height.Success;
                result.Height = height.Success ? double.Parse(height.Value, CultureInfo.InvariantCulture) : 0;
            }

            if (data.Contains(PersonalisedItemConstants.AddToCartCallback))
            {
                var customItem = new CustomItemModel(data);
                Context.Bag.AddPersonalisedItemToBag(data, GatewayUrl, customItem);
                result.IsAddToBagSuccessful = true;
                result.ProductType = customItem.ItemType;
            }

            return result;
        }
    }

    /// <summary>
    /// What the personalised item web view is to do after a configurator message.
    /// </summary>
    public class PersonalisedItemCallbackResult
    {
        public bool IsFrameResize { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Set when ResultMessage is a script to run back in the page.
        /// </summary>
        public bool IsAddToBagCall { get; set; }
        public string ResultMessage { get; set; }
        public bool IsAddToBagSuccessful { get; set; }
        public bool IsFitting { get; set; }
        public bool IsMeasurement { get; set; }
        public string ProductType { get; set; }
    }
}
