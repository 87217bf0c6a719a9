/*
 * Wraps the sensor-driven OrientationEventListener so that subscribers hear only when the resource
 * configuration's orientation actually changes, not on every angle reading. It stores the last
 * configuration orientation and compares against it on each sensor callback.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Next.Droid.Helpers
{
    public class OrientationDelegate : OrientationEventListener
    {
        private Orientation Orientation;

        private Context context;

        public OrientationDelegate(Context context)
            : base(context)
        {
            this.context = context;
            this.Orientation = context.Resources.Configuration.Orientation;
        }

        public event EventHandler<int> OrientationChanged;

        /// <summary>
        /// Raised only when the configuration differs from the stored value; the handler receives
        /// the raw sensor angle in degrees, not the Orientation enum.
        /// </summary>
        public override void OnOrientationChanged(int orientation)
        {
            if (this.Orientation != this.context.Resources.Configuration.Orientation)
            {
                this.Orientation = this.context.Resources.Configuration.Orientation;
                if (this.OrientationChanged != null)
                    this.OrientationChanged(this, orientation);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Clearing the event and the context releases references to subscribers and to the
            // context once the listener is disposed.
            if (disposing)
            {
                this.OrientationChanged = null;
                this.context = null;
            }
        }
    }
}
