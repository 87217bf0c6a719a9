using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {

	[global::Android.Runtime.Register ("com/prisatix/android/useraction/UserActionFactory", "", "Com.Prisatix.Android.Useraction.IUserActionFactoryInvoker")]
	public partial interface IUserActionFactory : IJavaObject, IJavaPeerable {
	}
}
