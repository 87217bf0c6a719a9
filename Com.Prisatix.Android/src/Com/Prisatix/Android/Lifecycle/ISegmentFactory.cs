using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle {

	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/SegmentFactory", "", "Com.Prisatix.Android.Lifecycle.ISegmentFactoryInvoker")]
	public partial interface ISegmentFactory : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("createSegment", "(Ljava/lang/Object;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/CustomSegment;", "GetCreateSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_IHandler:Com.Prisatix.Android.Lifecycle.ISegmentFactoryInvoker, Prisatix.Xamarin.Binding.Android")]
		global::Java.Lang.Object CreateSegment (global::Java.Lang.Object segmentModel, global::Prisatix.Xamarin.Binding.Android.Data.Session parentSession, int newSessionNumber);
	}
}
