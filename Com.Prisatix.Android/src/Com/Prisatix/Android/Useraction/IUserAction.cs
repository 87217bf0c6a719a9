using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {

	[global::Android.Runtime.Register ("com/prisatix/android/useraction/UserAction", "", "Com.Prisatix.Android.Useraction.IUserActionInvoker")]
	public partial interface IUserAction : IJavaObject, IJavaPeerable {
	}
}
