using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Action {

	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/action/LifecycleAction", "", "Com.Prisatix.Android.Lifecycle.Action.ILifecycleActionInvoker")]
	public partial interface ILifecycleAction : IJavaObject, IJavaPeerable {
	}
}
