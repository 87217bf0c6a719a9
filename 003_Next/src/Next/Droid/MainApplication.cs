using System;
using Android.App;
using Android.Runtime;

namespace Next.Droid
{
    /// <summary>
    /// The app's Android Application: created before any activity, it sets up what every screen
    /// relies on.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Essentials tracks the current activity from here on; Forms is ready for the first page.
            Xamarin.Essentials.Platform.Init(this);
            Xamarin.Forms.Forms.Init(this, null);
        }
    }
}
