using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Action {

	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/action/LifecycleActionObserver", "", "Com.Prisatix.Android.Lifecycle.Action.ILifecycleActionObserverInvoker")]
	public partial interface ILifecycleActionObserver : IJavaObject, IJavaPeerable {
	}
}
