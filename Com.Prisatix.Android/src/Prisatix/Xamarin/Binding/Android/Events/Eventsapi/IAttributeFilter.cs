using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Events.Eventsapi {

	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/eventsapi/AttributeFilter", "", "Prisatix.Xamarin.Binding.Android.Events.Eventsapi.IAttributeFilterInvoker")]
	public partial interface IAttributeFilter : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("keepAttribute", "(Ljava/lang/String;)Z", "GetKeepAttribute_Ljava_lang_String_Handler:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.IAttributeFilterInvoker, Prisatix.Xamarin.Binding.Android")]
		bool KeepAttribute (string p0);
	}
}
