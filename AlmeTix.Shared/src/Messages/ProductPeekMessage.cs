/*
 * Hub message carrying the item number, title and spread URL for a product peek, plus a callback
 * that takes a BagItem. Source defaults to UnknownSource and SearchType to Category.
 */
using System;
using TinyMessenger;

using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Messages
{
    public class  ProductPeekMessage : ITinyMessage
    {
        /// <summary>
        /// Initialised to a fresh object and never reassigned, so unlike most messages here this
        /// Sender is never null.
        /// </summary>
        public object Sender { get; } = new object();

        public string ItemNumber { get; }
        public string ItemTitle { get; }
        public Action<BagItem> ItemAddedToBagAction { get; }
        public string SpreadUrl { get; }
        public SourceContextType Source { get; }
        public SearchType SearchType { get; }

        public ProductPeekMessage(string itemNumber,
            string itemTitle,
            Action<BagItem> itemAddedToBagAction,
            string spreadUrl,
            SourceContextType source = SourceContextType.UnknownSource,
            SearchType searchType = SearchType.Category)
        {
            ItemNumber = itemNumber;
            ItemTitle = itemTitle;
            ItemAddedToBagAction = itemAddedToBagAction;
            SpreadUrl = spreadUrl;
            Source = source;
            SearchType = searchType;
        }
    }
}
