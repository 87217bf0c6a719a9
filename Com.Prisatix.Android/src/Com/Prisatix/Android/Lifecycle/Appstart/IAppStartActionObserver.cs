using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Appstart {

	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/appstart/AppStartActionObserver", "", "Com.Prisatix.Android.Lifecycle.Appstart.IAppStartActionObserverInvoker")]
	public partial interface IAppStartActionObserver : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("onAppStartCompleted", "(Lcom/prisatix/android/lifecycle/appstart/AppStartAction;)V", "GetOnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Handler:Com.Prisatix.Android.Lifecycle.Appstart.IAppStartActionObserverInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnAppStartCompleted (global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction p0);
	}
}
