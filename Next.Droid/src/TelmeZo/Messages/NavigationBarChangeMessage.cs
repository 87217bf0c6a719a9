using TinyMessenger;
using AlmeTix.Shared.Models;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Carries the department that is now current in the navigation bar. Sender stays null.
    /// </summary>
    public class NavigationBarChangeMessage : ITinyMessage
    {
        /// Gets or private sets the sender of the message, or null if not supported by the message implementation.
        public object Sender { get; private set; }

        public Department NavigationCurrentDepartment { get; set; }

        public NavigationBarChangeMessage(Department department)
        {
            this.NavigationCurrentDepartment = department;
        }
    }
}
