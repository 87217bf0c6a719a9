using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Conf {

	[global::Android.Runtime.Register ("com/prisatix/android/agent/conf/ServerConfigurationParser", "", "Prisatix.Xamarin.Binding.Android.Conf.IServerConfigurationParserInvoker")]
	public partial interface IServerConfigurationParser : IJavaObject, IJavaPeerable {
	}
}
