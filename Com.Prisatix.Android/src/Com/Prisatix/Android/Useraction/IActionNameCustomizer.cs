using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {

	[global::Android.Runtime.Register ("com/prisatix/android/useraction/ActionNameCustomizer", "", "Com.Prisatix.Android.Useraction.IActionNameCustomizerInvoker")]
	public partial interface IActionNameCustomizer : IJavaObject, IJavaPeerable {
	}
}
