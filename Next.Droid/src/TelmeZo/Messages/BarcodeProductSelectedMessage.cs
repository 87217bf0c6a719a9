using TinyMessenger;
using AlmeTix.Shared.Models;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Published once a scanned barcode has been matched to a product. Sender is never set, so it
    /// stays null.
    /// </summary>
    public class BarcodeProductSelectedMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation
        /// </summary>
        public object Sender { get; private set; }

        /// <summary>
        /// the model for the ProductContent
        /// </summary>
        public Content ProductContent { get; private set; }
        /// <summary>
        /// the Item Number 
        /// </summary>
        public string ItemNumber { get; private set; }

        /// <summary>
        /// The item number and content are stored exactly as passed.
        /// </summary>
        public BarcodeProductSelectedMessage(string itemNumber, Content productContent)
        {           
            this. ItemNumber = itemNumber;
            this.ProductContent = productContent;
        }
    }
}
