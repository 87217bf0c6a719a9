using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android {

	/// <summary>
	/// The agent's entry point: every member is a static Java call on
	/// com/prisatix/android/agent/Prisatix. Bound as PrisatixAgent: a type named Prisatix here would
	/// hide the Prisatix root namespace from the other files of this namespace.
	/// </summary>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/Prisatix", DoNotGenerateAcw=true)]
	public sealed class PrisatixAgent : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/Prisatix", typeof (PrisatixAgent));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal PrisatixAgent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register ("enterAction", "(Ljava/lang/String;)Lcom/prisatix/android/agent/DTXAction;", "")]
		public static unsafe global::Prisatix.Xamarin.Binding.Android.IDTXAction EnterAction (string actionName)
		{
			const string __id = "enterAction.(Ljava/lang/String;)Lcom/prisatix/android/agent/DTXAction;";
			IntPtr native_actionName = JNIEnv.NewString (actionName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_actionName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.IDTXAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_actionName);
			}
		}

		[global::Android.Runtime.Register ("identifyUser", "(Ljava/lang/String;)V", "")]
		public static unsafe void IdentifyUser (string userId)
		{
			const string __id = "identifyUser.(Ljava/lang/String;)V";
			IntPtr native_userId = JNIEnv.NewString (userId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_userId);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_userId);
			}
		}

		[global::Android.Runtime.Register ("reportError", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void ReportError (string errorName, string errorValue, string reason, string stacktrace)
		{
			const string __id = "reportError.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			IntPtr native_errorName = JNIEnv.NewString (errorName);
			IntPtr native_errorValue = JNIEnv.NewString (errorValue);
			IntPtr native_reason = JNIEnv.NewString (reason);
			IntPtr native_stacktrace = JNIEnv.NewString (stacktrace);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_errorName);
				__args [1] = new JniArgumentValue (native_errorValue);
				__args [2] = new JniArgumentValue (native_reason);
				__args [3] = new JniArgumentValue (native_stacktrace);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_errorName);
				JNIEnv.DeleteLocalRef (native_errorValue);
				JNIEnv.DeleteLocalRef (native_reason);
				JNIEnv.DeleteLocalRef (native_stacktrace);
			}
		}

		[global::Android.Runtime.Register ("reportCrash", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void ReportCrash (string errorName, string reason, string stacktrace)
		{
			const string __id = "reportCrash.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			IntPtr native_errorName = JNIEnv.NewString (errorName);
			IntPtr native_reason = JNIEnv.NewString (reason);
			IntPtr native_stacktrace = JNIEnv.NewString (stacktrace);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_errorName);
				__args [1] = new JniArgumentValue (native_reason);
				__args [2] = new JniArgumentValue (native_stacktrace);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_errorName);
				JNIEnv.DeleteLocalRef (native_reason);
				JNIEnv.DeleteLocalRef (native_stacktrace);
			}
		}
	}
}
