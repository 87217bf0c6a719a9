using TinyMessenger;

namespace TelmeZo.Messages
{
    public class NewSwatchSelectedMessage : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; set; }

        /// <summary>
        /// Gets or sets the swatch image URL.
        /// </summary>
        /// <value>The swatch image URL.</value>
        public string SwatchImageUrl { get; set; }

        /// <summary>
        /// Sender is left null unless a caller sets it afterwards.
        /// </summary>
        public NewSwatchSelectedMessage(string url)
        {
            SwatchImageUrl = url;
        }
    }
}
