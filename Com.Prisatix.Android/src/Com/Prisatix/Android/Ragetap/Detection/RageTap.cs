/*
 * Wraps a Java object that describes one rage tap: its first tap, its last tap and the number of
 * taps. Managed reads of FirstTap, LastTap and NumOfTaps call the Java getters through _members,
 * identified by name and JNI signature. The static n_ methods handle the other direction: they let
 * Java call those getters on a managed subclass that overrides them. The runtime reaches the n_
 * methods through the handler getters named in the properties' Register attributes. The public
 * constructor creates a new Java instance, while the protected one wraps an existing handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Ragetap.Detection {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTap']"
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/detection/RageTap", DoNotGenerateAcw=true)]
	public class RageTap : global::Java.Lang.Object {

		/// <summary>
		/// Delegate for getFirstTap, built lazily and cached. The other cb_ fields below follow the
		/// same pattern.
		/// </summary>
		static Delegate? cb_getFirstTap;
#pragma warning disable 0169
		static Delegate GetGetFirstTapHandler ()
		{
			if (cb_getFirstTap is null)
				cb_getFirstTap = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFirstTap);
			return cb_getFirstTap;
		}

		/// <summary>
		/// Resolves the receiver without taking ownership of its reference. It reads the managed
		/// FirstTap, which may be an override, and returns a fresh local reference to the result
		/// for Java to use.
		/// </summary>
		static IntPtr n_GetFirstTap (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTap> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.FirstTap);
		}
#pragma warning restore 0169

		static Delegate? cb_getLastTap;
#pragma warning disable 0169
		static Delegate GetGetLastTapHandler ()
		{
			if (cb_getLastTap is null)
				cb_getLastTap = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLastTap);
			return cb_getLastTap;
		}

		/// <summary>
		/// Same path as n_GetFirstTap, but reads LastTap.
		/// </summary>
		static IntPtr n_GetLastTap (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTap> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.LastTap);
		}
#pragma warning restore 0169

		static Delegate? cb_getNumOfTaps;
#pragma warning disable 0169
		static Delegate GetGetNumOfTapsHandler ()
		{
			if (cb_getNumOfTaps is null)
				cb_getNumOfTaps = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetNumOfTaps);
			return cb_getNumOfTaps;
		}

		/// <summary>
		/// The int result goes back to Java directly, so no reference conversion is needed.
		/// </summary>
		static int n_GetNumOfTaps (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTap> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NumOfTaps;
		}
#pragma warning restore 0169

		/// <summary>
		/// Class handle of RageTap, taken from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Used when the runtime wraps a Java object that already exists. The transfer value
		/// decides whether this wrapper takes over the reference.
		/// </summary>
		protected RageTap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTap']/constructor[@name='RageTap' and count(parameter)=3 and parameter[1][@type='com.prisatix.android.ragetap.detection.TapData'] and parameter[2][@type='com.prisatix.android.ragetap.detection.TapData'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/prisatix/android/ragetap/detection/TapData;Lcom/prisatix/android/ragetap/detection/TapData;I)V", "")]
		public unsafe RageTap (global::Com.Prisatix.Android.Ragetap.Detection.TapData? firstTap, global::Com.Prisatix.Android.Ragetap.Detection.TapData? lastTap, int numOfTaps) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means this peer is already bound to a Java object, so the
			// constructor returns without creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Arguments go in Java parameter order. A null TapData is passed as a null Java
				// reference, and numOfTaps goes in as a plain int.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((firstTap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) firstTap).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((lastTap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) lastTap).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (numOfTaps);
				// Passing this object's runtime type lets a managed subclass get its matching Java
				// class. SetHandle takes ownership of the new local reference before
				// FinishCreateInstance completes construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/ragetap/detection/TapData;Lcom/prisatix/android/ragetap/detection/TapData;I)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/ragetap/detection/TapData;Lcom/prisatix/android/ragetap/detection/TapData;I)V", this, __args);
			} finally {
				// Keeps both TapData wrappers reachable until the JNI calls have returned, so
				// their handles in __args stay valid for the whole call.
				global::System.GC.KeepAlive (firstTap);
				global::System.GC.KeepAlive (lastTap);
			}
		}

		/// <summary>
		/// Calls getFirstTap virtually by its "name.signature" id. The returned local reference is
		/// transferred to the wrapper that GetObject gives back, and a null Java result yields
		/// null.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Ragetap.Detection.TapData? FirstTap {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTap']/method[@name='getFirstTap' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFirstTap", "()Lcom/prisatix/android/ragetap/detection/TapData;", "GetGetFirstTapHandler")]
			get {
				const string __id = "getFirstTap.()Lcom/prisatix/android/ragetap/detection/TapData;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same path as FirstTap, but calls getLastTap.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Ragetap.Detection.TapData? LastTap {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTap']/method[@name='getLastTap' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getLastTap", "()Lcom/prisatix/android/ragetap/detection/TapData;", "GetGetLastTapHandler")]
			get {
				const string __id = "getLastTap.()Lcom/prisatix/android/ragetap/detection/TapData;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Calls getNumOfTaps and returns the int directly. A primitive result has no reference to
		/// release.
		/// </summary>
		public virtual unsafe int NumOfTaps {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTap']/method[@name='getNumOfTaps' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getNumOfTaps", "()I", "GetGetNumOfTapsHandler")]
			get {
				const string __id = "getNumOfTaps.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Ties the Java class name to RageTap. The property calls and the class handle all go
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/detection/RageTap", typeof (RageTap));
	}
}
