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

        public string GatewayUrl => GatewayUrlFor(_valueProvider, Context?.LeadStyle?.FulfilmentType);

        /// <summary>
        /// The gateway for a product's fulfilment type: "F" flowers, "M" made to measure, else
        /// personalised gifts. Also used by the full-screen PersonalisedItemViewModel.
        /// </summary>
        public static string GatewayUrlFor(IAppValueProvider valueProvider, string fulfilmentType) =>
            string.Equals(fulfilmentType, "F", StringComparison.OrdinalIgnoreCase) ? valueProvider.FlowersCustomGatewayUrl
            : fulfilmentType == "M" ? valueProvider.M2MCurtainsAndBlindsCustomGatewayUrl
            : valueProvider.PersonalisedGiftsCustomGatewayUrl;

        /// <summary>
        /// Reads the flags of one configurator message that need no bag: fitting or measurement,
        /// a frame resize or a scroll (the one number in the message), a PDF to open.
        /// </summary>
        public static PersonalisedItemCallbackResult ReadMessage(string data)
        {
            var number = NumberPattern.Match(data);
            var result = new PersonalisedItemCallbackResult
            {
                IsFitting = data.Contains(PersonalisedItemConstants.FittingService),
                IsMeasurement = data.Contains(PersonalisedItemConstants.MeasurementService),
                IsOpenPDF = data.Contains(PersonalisedItemConstants.OpenMadeToMeasurePDF),
            };

            if (data.Contains(PersonalisedItemConstants.IFrameResize))
            {
                result.IsFrameResize = number.Success;
                result.Height = number.Success ? double.Parse(number.Value, CultureInfo.InvariantCulture) : 0;
            }

            if (data.Contains(PersonalisedItemConstants.ScrollToCallback) && number.Success)
            {
                result.IsScrollToCall = true;
                result.Y = (int)double.Parse(number.Value, CultureInfo.InvariantCulture);
            }

            return result;
        }

        /// <summary>
        /// Reads one message of the configurator. An add to cart puts the configured item (its
        /// "key = value;" lines, CustomItemModel) in the bag; a resize gives the frame's new
        /// height, the one number in the message.
        /// </summary>
        public PersonalisedItemCallbackResult FlowersJavascriptCallback(string data)
        {
            var result = ReadMessage(data);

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
        public bool IsOpenPDF { get; set; }
        public bool IsScrollToCall { get; set; }
        public int Y { get; set; }
        /// <summary>
        /// The item number of the configured item put in the bag.
        /// </summary>
        public string ItemCode { get; set; }
    }
}
