// Stands in for the shop's HTTP API: gift cards and e-vouchers (data/giftcards.json: their
// designs, amounts and delivery options) and the checks made when one is added to the bag.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ApiServer
{
    public static class GiftCards
    {
        static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>The gift card or e-voucher product and the design (colourway) the item number names.</summary>
        public static (JsonNode Product, JsonNode Design) Find(string itemNumber)
        {
            foreach (var product in Data.Load("giftcards").AsArray())
                foreach (var design in product["colourways"].AsArray())
                    if (Products.Code((string)design["itemNumber"]) == Products.Code(itemNumber))
                        return (product, design);
            return (null, null);
        }

        public static string Title(string itemNumber)
        {
            var (product, design) = Find(itemNumber);
            return product == null ? null : $"{product["title"]} - {design["colour"]}";
        }

        /// <summary>A gift card takes any amount between its least and most.</summary>
        public static string CheckAmount(string itemNumber, decimal amount)
        {
            var (product, _) = Find(itemNumber);
            if (product == null || (string)product["kind"] != "giftcard") return "Sorry, this gift card is not available.";
            if (amount < (decimal)product["minAmount"] || amount > (decimal)product["maxAmount"])
                return $"Please choose an amount between {product["minAmount"]} and {product["maxAmount"]}.";
            return null;
        }

        /// <summary>An e-voucher's amount is its option; the sender, the recipient and a valid
        /// email are needed, and the delivery date may not be past.</summary>
        public static (decimal Price, string Refusal) CheckEvoucher(string itemNumber, string optionNumber, JsonObject details)
        {
            var (product, design) = Find(itemNumber);
            var amount = Bag.SizeOf(design, optionNumber);
            if (product == null || (string)product["kind"] != "evoucher" || amount == null) return (0, "Sorry, this e-voucher is not available.");
            if (string.IsNullOrWhiteSpace((string)details?["SenderName"])) return (0, "Please enter your name.");
            if (string.IsNullOrWhiteSpace((string)details["RecipientName"])) return (0, "Please enter the recipient's name.");
            if (!EmailPattern.IsMatch((string)details["RecipientEmail"] ?? "")) return (0, "Please enter a valid email address.");
            if (((string)details["Message"] ?? "").Length > (int)product["maxMessageLength"]) return (0, $"Please keep your message to {product["maxMessageLength"]} characters.");
            if (details["DeliveryDate"] != null && DateTime.Parse((string)details["DeliveryDate"]).Date < DateTime.Today) return (0, "Please choose a delivery date from today.");
            return ((decimal)amount["price"], null);
        }
    }
}
