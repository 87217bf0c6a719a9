using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Shopping bag full message to handle shopping bag full case.
    /// </summary>
    public class ShoppingBagFullMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public bool IsBagFull { get; private set; }

        /// <summary>
        /// The parameter shares the property's name, so this. is what assigns the property.
        /// </summary>
        public ShoppingBagFullMessage(bool IsBagFull)
        {
            this.IsBagFull = IsBagFull;
        }
    }
}
