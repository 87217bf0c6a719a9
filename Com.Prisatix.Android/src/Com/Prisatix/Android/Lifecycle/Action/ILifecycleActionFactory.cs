using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Action {

	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/action/LifecycleActionFactory", "", "Com.Prisatix.Android.Lifecycle.Action.ILifecycleActionFactoryInvoker")]
	public partial interface ILifecycleActionFactory : IJavaObject, IJavaPeerable {
	}
}
