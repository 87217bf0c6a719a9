/*
 * Carries an integer section code fixed at construction. Sender is never assigned and stays null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class SecondaryNavigationMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public int SectionCode { get; private set; }

        public SecondaryNavigationMessage(int sectionCode)
        {
            SectionCode = sectionCode;
        }
    }
}
