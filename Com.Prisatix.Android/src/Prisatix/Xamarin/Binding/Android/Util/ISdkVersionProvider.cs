using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Util {

	[global::Android.Runtime.Register ("com/prisatix/android/agent/util/SdkVersionProvider", "", "Prisatix.Xamarin.Binding.Android.Util.ISdkVersionProviderInvoker")]
	public partial interface ISdkVersionProvider : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("sdkVersion", "()I", "GetSdkVersionHandler:Prisatix.Xamarin.Binding.Android.Util.ISdkVersionProviderInvoker, Prisatix.Xamarin.Binding.Android")]
		int SdkVersion ();
	}
}
