/*
 * Event data carrying a Session, a RageTap and a bool, set once in the constructor and exposed
 * through read-only properties.
 */
using System;
using Com.Prisatix.Android.Ragetap.Detection;

namespace Com.Prisatix.Android.Ragetap.Detection
{
    public class RageTapEventArgs : System.EventArgs
    {
        global::Prisatix.Xamarin.Binding.Android.Data.Session p0;
        RageTap p1;
        bool p2;

        /// <summary>
        /// Stores each argument as given, with no null checks, so P0 and P1 return null if null was
        /// passed.
        /// </summary>
        public RageTapEventArgs(global::Prisatix.Xamarin.Binding.Android.Data.Session p0, RageTap p1, bool p2)
        {
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
        }

        public global::Prisatix.Xamarin.Binding.Android.Data.Session P0 { get { return this.p0; } }
        public RageTap P1 { get { return this.p1; } }
        public bool P2 { get { return this.p2; } }
    }
}
