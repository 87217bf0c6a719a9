using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace TelmeZo.Messages.Braritra
{    
    /// <summary>
    /// InitRequired is a field that defaults to true.
    /// </summary>
    public class InitiateBrariTraMessage : ITinyMessage
    {        
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        public object Sender { get; private set; }
             
        /// <summary>
        /// Gets or sets the target URL.
        /// </summary>
        /// <value>The target URL.</value>
        public string TargetURL { get; set; }

        public bool ExistingNPCustomer { get; set; }

        public bool InitRequired = true;
    }
}
