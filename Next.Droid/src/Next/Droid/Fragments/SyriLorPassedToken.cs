using System;

namespace Next.Droid.Fragments
{
    /// <summary>
    /// Proof that the customer passed the virtual waiting room of an event, kept so pages of the
    /// same event let them straight in for a day.
    /// </summary>
    public class SyriLorPassedToken
    {
        public SyriLorPassedToken(string eventID, DateTime authTime)
        {
            EventID = eventID;
            AuthTime = authTime;
        }

        public string EventID { get; set; }

        public DateTime AuthTime { get; set; }
    }
}
