/*
 * Carries a countdown end time as a string. It is null after construction until the publisher sets
 * it.
 */
using TinyMessenger;

namespace TelmeZo.Messages.Monetate
{
    public class CountdownTimerEndTimeMessage : ITinyMessage
    {
        public CountdownTimerEndTimeMessage()
        {
            CountdownEndTime = null;
        }
        public object Sender { get; private set; }
        public string CountdownEndTime { get; set; }
    }
}
