using System;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Personalisation;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers.Interfaces;

namespace TelmeZo.ViewModels
{
    /// <summary>
    /// The full-screen personalisation configurator (PersonalisedItemFragment): opened embedded in
    /// the product page, or on its own from the new product page on Android 9. The gateway choice
    /// and the reading of configurator messages are shared with PersonalisedItemComponentViewModel.
    /// </summary>
    public class PersonalisedItemViewModel : BaseViewModel
    {
        private static readonly Regex UrlPattern = new Regex(@"https?://[^\s""'\\]+");

        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();

        public PersonalisedItem PersonalisedItem { get; private set; }

        /// <summary>
        /// Where the editor was opened from: FromNewPDP when launched on its own, None when
        /// embedded in the product page.
        /// </summary>
        public CustomisedItemEditType CustomisedItemEditType { get; private set; }

        /// <summary>
        /// The link of the last "open PDF" message of a made-to-measure configurator.
        /// </summary>
        public string MadeToMeasurePDFurl { get; private set; }

        /// <summary>
        /// The print job reference of the last configured item put in the bag.
        /// </summary>
        public string CustomItemReference { get; private set; }

        public void Init(LaunchPersonalisationPortalMessage msg)
        {
            PersonalisedItem = new PersonalisedItem(msg);
            CustomisedItemEditType = CustomisedItemEditType.FromNewPDP;
        }

        public void Init(PersonalisedItem personalisedItem)
        {
            PersonalisedItem = personalisedItem ?? new PersonalisedItem();
            CustomisedItemEditType = CustomisedItemEditType.None;
        }

        public string GetGatewayUrl() =>
            PersonalisedItemComponentViewModel.GatewayUrlFor(_valueProvider, PersonalisedItem?.FulfilmentType);

        /// <summary>
        /// A page that names the add-to-cart callback is the configurator's confirmation that the
        /// item went in the bag.
        /// </summary>
        public bool PageFinishedLoading(string url) =>
            url?.Contains(PersonalisedItemConstants.AddToCartCallback) == true;

        /// <summary>
        /// Pages whose address ends in .json show the configured item as JSON text, read back
        /// through AddItemToBag.
        /// </summary>
        public bool ShouldGetJsonContent(string url) =>
            Uri.TryCreate(url, UriKind.Absolute, out var uri)
            && uri.AbsolutePath.EndsWith(".json", StringComparison.OrdinalIgnoreCase);

        public PersonalisedItemCallbackResult JavascriptCallback(string message)
        {
            var result = PersonalisedItemComponentViewModel.ReadMessage(message);

            if (result.IsOpenPDF)
            {
                // The page's message arrives JSON-stringified, so slashes may be escaped.
                var link = UrlPattern.Match(message.Replace("\\/", "/"));
                MadeToMeasurePDFurl = link.Success ? link.Value : null;
            }

            if (message.Contains(PersonalisedItemConstants.AddToCartCallback))
            {
                var customItem = new CustomItemModel(message);
                PutInBag(customItem);
                result.IsAddToBagSuccessful = true;
                result.ProductType = customItem.ItemType;
                result.ItemCode = customItem.ItemId;
            }

            return result;
        }

        /// <summary>
        /// Puts the configured item read from a JSON content page in the bag; false when the text
        /// is not an item.
        /// </summary>
        public bool AddItemToBag(string json)
        {
            CustomItemModel customItem;
            try
            {
                customItem = JsonConvert.DeserializeObject<CustomItemModel>(json);
            }
            catch (JsonException)
            {
                return false;
            }

            if (string.IsNullOrEmpty(customItem?.ItemId))
            {
                return false;
            }

            PutInBag(customItem);
            return true;
        }

        private void PutInBag(CustomItemModel customItem)
        {
            CustomItemReference = customItem.PrintJobRef;
            _messengerHub.Publish(new AddToBagMessage(customItem, true, SourceContextType.Pdp));
        }
    }
}
