using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Appstate {

	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/appstate/ApplicationStateListener", "", "Com.Prisatix.Android.Lifecycle.Appstate.IApplicationStateListenerInvoker")]
	public partial interface IApplicationStateListener : IJavaObject, IJavaPeerable {
	}
}
