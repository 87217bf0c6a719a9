/*
 * A TinyMessenger message that carries an item number, a title and the list of colour entries to
 * show.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.ViewModels.ProductColorSelector;

namespace AlmeTix.Shared.Messages
{
    public class LaunchColorSelectorMessage : ITinyMessage
    {
        /// <summary>
        /// Sender can only be set from inside this class.
        /// </summary>
        public object Sender { get; private set; }

        public string ItemNumber { get; set; }

        public string Title { get; set; }

        public IList<ProductColorSelectListItem> ProductColors { get; set; }

        public LaunchColorSelectorMessage()
        {
        }
    }
}
