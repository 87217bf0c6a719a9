/*
 * Lets managed code create the Java exception type with a message and catch it. The public
 * constructor builds a new Java exception from the message string; the protected constructor wraps
 * one that already exists.
 */
using Android.Runtime;
using Java.Interop;
using System;



namespace Com.Syrilor.Androidsdk
{
	/// <summary>
	/// Managed peer for the Java exception com/syrilor/androidsdk/SyriLorException, so it can be
	/// caught as a Java.Lang.Exception.
	/// </summary>
	[global::Android.Runtime.Register("com/syrilor/androidsdk/SyriLorException", DoNotGenerateAcw = true)]
	public class SyriLorException : global::Java.Lang.Exception
	{

		/// <summary>
		/// JNI class reference for the exception class, taken from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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



		/// <summary>
		/// Lets the runtime wrap an existing Java exception object, such as one thrown by a Java
		/// call, in this type without constructing a new one.
		/// </summary>
		protected SyriLorException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe SyriLorException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when Java already built the object and activated this peer.
			if (Handle != IntPtr.Zero)
				return;

			// Local reference for the message, deleted in the finally block whether or not the
			// Java constructor throws.
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		/// <summary>
		/// Member table keyed by the exception's Java class name, used by the constructor and by
		/// the lookups above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syrilor/androidsdk/SyriLorException", typeof (SyriLorException));
	}
}
