using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Open Fabric info pane message message.
    /// </summary>
    public class LaunchFabricInfoPaneMessage: ITinyMessage
    {
        /// <summary>
        /// Gets the sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; private set; }

        /// <summary>
        /// Signal with no data. Sender is never set.
        /// </summary>
        public LaunchFabricInfoPaneMessage()
            {
            }
        }
    }
