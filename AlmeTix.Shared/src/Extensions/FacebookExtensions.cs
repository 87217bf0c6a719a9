/*
 * Builds Facebook purchase events from an order-confirmation JSON payload, and sends nothing
 * unless the service reports it is initialized. The JSON is deserialized into the nested DTOs,
 * then checked and reshaped into an event dictionary. A "New Customer" event follows the purchase
 * only when the payload flags a new customer. Item numbers are normalized through an item-code
 * formatter from the Ioc container.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Extensions
{
    public static class FacebookExtensions
    {
        /// <summary>
        /// The Lazy wrapper is fetched from the container when the class is first initialized, so
        /// it must be registered by then; the formatter itself is only created on the first
        /// `.Value` access.
        /// </summary>
        static readonly Lazy<IItemCodeFormatProvider> ItemCodeFormatProvider = Ioc.Default.GetRequiredService<Lazy<IItemCodeFormatProvider>>();
        public static string NormalizeItemNumber(this string itemNumber)
        {
            // Null or empty input is returned as it is and never reaches the formatter.
            if (string.IsNullOrEmpty(itemNumber)) return itemNumber;
            return ItemCodeFormatProvider.Value.AddDashesInItemCode(itemNumber);
        }

        public static void SendOrderCompleteEventToFbIfInitialized(this IFacebookService facebookService, string viewModelJson)
        {
            if (!facebookService.IsInitialized)
                return;

            OcpDto ocpDto = null;

            try
            {
                // If deserialization throws, including on null JSON, ocpDto stays null, and
                // GetFacebookOcpEventData then returns null so no event is sent.
                ocpDto = JsonConvert.DeserializeObject<OcpDto>(viewModelJson);
            }
            catch (Exception)
            {
                // Caught deliberately.
                // Its fine to suppress this in this instance.
            }

            var eventData = GetFacebookOcpEventData(ocpDto);

            // When validation fails, the new-customer event is skipped as well.
            if (eventData is null) return;

            facebookService.SendEvent("fb_mobile_purchase", eventData);
            SendNewCustomerEventIfNeeded(facebookService, ocpDto);
        }

        private static void SendNewCustomerEventIfNeeded(IFacebookService facebookService, OcpDto ocpDto)
        {
            // Only the exact string "1" counts; a null DTO or NewCustomer also returns here.
            if (ocpDto?.NewCustomer != "1")
                return;

            facebookService.SendEvent("New Customer", new Dictionary<string, object>());
        }

        private static IReadOnlyDictionary<string, object> GetFacebookOcpEventData(OcpDto ocpDto)
        {
            // A null Items list fails, because `null == false` is false, while an empty list
            // passes; any null item, or an item whose quantity is not an integer, rejects the
            // whole payload.
            if (ocpDto is not null
                && decimal.TryParse(ocpDto.Total, NumberStyles.Any, CultureInfo.InvariantCulture, out var totalDec)
                && decimal.TryParse(ocpDto.DeliveryCost, NumberStyles.Any, CultureInfo.InvariantCulture, out var deliveryDec)
                && ocpDto.CurrencyCode is not null
                && ocpDto.EncryptedOrderId is not null
                && ocpDto.Items?.Any(i => i?.ItemCategory == null) == false
                && ocpDto.Items?.Any(i => i?.ItemNumber == null) == false
                && ocpDto.Items?.Any(i => !int.TryParse(i?.ItemQuantity, out _)) == false)
            {
                Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();

                var categories = ocpDto.Items.Select(i => i.ItemCategory).Distinct().ToArray();
                // Lines are grouped by raw item number and their quantities summed, so quantities
                // "2" and "3" for the same number give one entry with "5".
                var values = ocpDto.Items.GroupBy(ocp => ocp.ItemNumber)
                    .Select(g => new
                    {
                        id = NormalizeItemNumber(g.Key),
                        quantity = g.Sum(item => int.Parse(item.ItemQuantity)).ToString()
                    }).ToArray();

                // _valueToSum excludes delivery: Total "55.00" and DeliveryCost "5.00" give 50.00;
                // categories and contents are stored as JSON strings.
                return new Dictionary<string, object>
                {
                    { "page_type", "checkoutOrderConfirmation" },
                    { "fb_content_type", "product_group" },
                    { "_valueToSum", totalDec - deliveryDec },
                    { "delivery_cost", deliveryDec },
                    { "fb_currency", ocpDto.CurrencyCode },
                    { "order_id", ocpDto.EncryptedOrderId },
                    { "category", JsonConvert.SerializeObject(categories) },
                    { "fb_content", JsonConvert.SerializeObject(values) }
                };
            }

            return null;
        }

        class OcpDto
        {
            public string Total { get; set; }
            public string CurrencyCode { get; set; }
            public string EncryptedOrderId { get; set; }
            public string NewCustomer { get; set; }
            public string DeliveryCost { get; set; }
            public IEnumerable<OcpItemDto> Items { get; set; }
        }

        class OcpItemDto
        {
            public string ItemNumber { get; set; }
            public string ItemQuantity { get; set; }
            public string ItemCategory { get; set; }
        }
    }
}
