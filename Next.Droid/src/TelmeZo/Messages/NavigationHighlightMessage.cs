using TinyMessenger;
using AlmeTix.Shared.Models;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Carries the department to highlight in navigation. Sender stays null.
    /// </summary>
    public class NavigationHighlightMessage : ITinyMessage
    {
        /// Gets or private sets the sender of the message, or null if not supported by the message implementation.
        public object Sender { get; private set; }

        public Department HighlightedDepartment { get; set; }

        public NavigationHighlightMessage(Department department)
        {
            this.HighlightedDepartment = department;
        }
    }
}
