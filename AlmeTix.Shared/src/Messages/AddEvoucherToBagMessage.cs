/*
 * Carries the data for putting an e-voucher into the bag over the TinyMessenger hub: the item and
 * option numbers, the recipient details, where the request came from and optional analytics
 * attributes.
 */
using System.Collections.Generic;
using TinyMessenger;

using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages
{
    public class AddEvoucherToBagMessage: ITinyMessage
    {
        public object Sender { get; }
        public string Id { get; set; }
        public string OptionNumber { get; set; }
        public EvoucherRecipientDetails RecipientDetails { get; set; }
        public SourceContextType Source { get; }

        public IDictionary<string, string> AnalyticsAttributes { get; }

        public AddEvoucherToBagMessage(string id,string optionNumber, EvoucherRecipientDetails recipientDetails, SourceContextType source = SourceContextType.UnknownSource,
            IDictionary<string,string> analyticsAttributes = null)
        {
            Id = id;
            OptionNumber = optionNumber;
            RecipientDetails = recipientDetails;
            Source = source;
            // Stored as given, so this is null when the caller passes no attributes.
            AnalyticsAttributes = analyticsAttributes;
        }
    }
}
