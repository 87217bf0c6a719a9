/*
 * Binds a Java enum so managed code can read its named constants, turn a name into a constant and
 * list all of them. Every member goes through the static _members table. The constant properties
 * read Java static fields, and ValueOf and Values call the enum's static methods. Each of them
 * turns the returned local reference into a managed peer or array that takes over that reference.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Syrilor.Androidsdk {
	/// <java-name>
	/// com/syrilor/androidsdk/Error
	/// </java-name>
	[global::Android.Runtime.Register ("com/syrilor/androidsdk/Error", DoNotGenerateAcw=true)]
	public sealed class Error : global::Java.Lang.Enum {

		[global::Android.Runtime.Register ("INVALID_RESPONSE")]
		public static global::Com.Syrilor.Androidsdk.Error InvalidResponse {
			get {
				// Each read fetches the static field again through JNI. TransferLocalRef hands the
				// returned local reference to GetObject, which disposes of it once the managed
				// peer is found or made.
				return global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.Error> (_members.StaticFields.GetObjectValue ("INVALID_RESPONSE.Lcom/syrilor/androidsdk/Error;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("NO_CONNECTION")]
		public static global::Com.Syrilor.Androidsdk.Error NoConnection {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.Error> (_members.StaticFields.GetObjectValue ("NO_CONNECTION.Lcom/syrilor/androidsdk/Error;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java enum value; no new Java object is created.
		/// </summary>
		internal Error (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("com/syrilor/androidsdk/Error", typeof (Error));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='Error']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/syrilor/androidsdk/Error;", "")]
		public static unsafe global::Com.Syrilor.Androidsdk.Error ValueOf (string name)
		{
			// The name becomes a Java string local reference that must be freed by hand. The
			// finally block deletes it even when valueOf throws, for example on a name that
			// matches no constant of the enum.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/syrilor/androidsdk/Error;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.Error> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='Error']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/syrilor/androidsdk/Error;", "")]
		public static unsafe global::Com.Syrilor.Androidsdk.Error[] Values ()
		{
			// Calls the enum's values() and copies the returned Java array into a managed Error[]
			// in the enum's declaration order. GetArray takes over the local array reference, so
			// nothing is left to delete here.
			return (global::Com.Syrilor.Androidsdk.Error[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/syrilor/androidsdk/Error;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Syrilor.Androidsdk.Error));
		}
	}
}

#pragma warning restore 1591
