/*
 * Carries a selected SBCInfoPages value, which the publisher sets after construction. Sender stays
 * null.
 */
using TinyMessenger;
using AlmeTix.Shared.Models;

namespace TelmeZo.Messages
{
    public class SBCFurtherOptionSelectedMessage : ITinyMessage
    {
        public object Sender { get; private set; }
        public SBCInfoPages SelectedPage { get; set; }

        public SBCFurtherOptionSelectedMessage()
        {

        }
    }
}
