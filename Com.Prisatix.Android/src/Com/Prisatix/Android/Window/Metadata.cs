/*
 * Declares C# interfaces that expose two Java types to managed code through the Android runtime
 * binding. Each Register attribute pairs a managed member with a Java name and a JNI signature,
 * plus a connector string naming a handler getter on an invoker type, so the binding can connect
 * calls across the boundary. The listener interface has one touch callback, while IDTXAction
 * groups read-only properties with cancel, leave and reporting calls.
 */
using System;

namespace Com.Prisatix.Android.Window {

	/// <summary>
	/// The empty second argument means the interface itself carries no JNI signature; only its
	/// members do.
	/// </summary>
	[global::Android.Runtime.Register ("com/prisatix/android/window/OnTouchEventListener", "", "Com.Prisatix.Android.Window.IOnTouchEventListenerInvoker")]
	public interface IOnTouchEventListener : global::Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable {

		/// <summary>
		/// The signature "(Landroid/view/MotionEvent;)V" takes one android.view.MotionEvent and
		/// returns void.
		/// </summary>
		[global::Android.Runtime.Register ("onTouchEvent", "(Landroid/view/MotionEvent;)V", "GetOnTouchEvent_Landroid_view_MotionEvent_Handler:Com.Prisatix.Android.Window.IOnTouchEventListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnTouchEvent (global::Android.Views.MotionEvent motionEvent);
	}
}

namespace Prisatix.Xamarin.Binding.Android {

	[global::Android.Runtime.Register ("com/prisatix/android/agent/DTXAction", "", "Prisatix.Xamarin.Binding.Android.IDTXActionInvoker")]
	public interface IDTXAction : global::Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable {

		/// <summary>
		/// The Register attribute sits on the getter, not the property, because Java exposes the
		/// value as the method isFinished with signature "()Z", a boolean return.
		/// </summary>
		bool IsFinished {
			[global::Android.Runtime.Register ("isFinished", "()Z", "GetIsFinishedHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
			get;
		}

		string RequestTag {
			[global::Android.Runtime.Register ("getRequestTag", "()Ljava/lang/String;", "GetGetRequestTagHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
			get;
		}

		string RequestTagHeader {
			[global::Android.Runtime.Register ("getRequestTagHeader", "()Ljava/lang/String;", "GetGetRequestTagHeaderHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
			get;
		}

		[global::Android.Runtime.Register ("cancel", "()V", "GetCancelHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void Cancel ();

		[global::Android.Runtime.Register ("leaveAction", "()V", "GetLeaveActionHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void LeaveAction ();

		[global::Android.Runtime.Register ("reportError", "(Ljava/lang/String;I)V", "GetReportError_Ljava_lang_String_IHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void ReportError (string errorName, int errorCode);

		[global::Android.Runtime.Register ("reportError", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "GetReportError_Ljava_lang_String_Ljava_lang_Throwable_Handler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void ReportError (string errorName, Java.Lang.Throwable throwable);

		[global::Android.Runtime.Register ("reportEvent", "(Ljava/lang/String;)V", "GetReportEvent_Ljava_lang_String_Handler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void ReportEvent (string eventName);

		/// <summary>
		/// The four ReportValue overloads map to JNI descriptors D, I, String and J, so a C# call
		/// with a double, int, string or long resolves to a distinct Java method.
		/// </summary>
		[global::Android.Runtime.Register ("reportValue", "(Ljava/lang/String;D)V", "GetReportValue_Ljava_lang_String_DHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void ReportValue (string valueName, double value);

		[global::Android.Runtime.Register ("reportValue", "(Ljava/lang/String;I)V", "GetReportValue_Ljava_lang_String_IHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void ReportValue (string valueName, int value);

		[global::Android.Runtime.Register ("reportValue", "(Ljava/lang/String;Ljava/lang/String;)V", "GetReportValue_Ljava_lang_String_Ljava_lang_String_Handler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void ReportValue (string valueName, string value);

		[global::Android.Runtime.Register ("reportValue", "(Ljava/lang/String;J)V", "GetReportValue_Ljava_lang_String_JHandler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void ReportValue (string valueName, long value);

		/// <summary>
		/// Marked obsolete so C# callers are warned when they tag an HttpURLConnection through this
		/// member.
		/// </summary>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("tagRequest", "(Ljava/net/HttpURLConnection;)V", "GetTagRequest_Ljava_net_HttpURLConnection_Handler:Prisatix.Xamarin.Binding.Android.IDTXActionInvoker, Prisatix.Xamarin.Binding.Android")]
		void TagRequest (Java.Net.HttpURLConnection connection);
	}
}
