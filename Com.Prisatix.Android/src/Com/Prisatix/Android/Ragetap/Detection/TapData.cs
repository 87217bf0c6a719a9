/*
 * Wraps the Java class TapData, which is created from two TapEventData objects passed as tapDown
 * and tapUp. It reads TapEventData values back through the Java getters getTapDown and getTapUp,
 * which appear here as the read-only properties TapDown and TapUp. Each property getter gets a
 * fresh local reference from Java and lets GetObject take ownership of it. The n_ callbacks work
 * the other way: they read the managed property and give Java a new local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Ragetap.Detection {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='TapData']"
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/detection/TapData", DoNotGenerateAcw=true)]
	public class TapData : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the TapData Java class, read from _members and shared inside this
		/// assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Reports the Java class of this wrapper to the Java.Lang.Object base class, using the
		/// same handle as class_ref.
		/// </summary>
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
		/// Wraps an existing Java TapData without calling any Java constructor. The runtime uses
		/// this, for example, when an n_ callback or a JNI return value yields a TapData.
		/// </summary>
		protected TapData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='TapData']/constructor[@name='TapData' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.ragetap.detection.TapEventData'] and parameter[2][@type='com.prisatix.android.ragetap.detection.TapEventData']]"
		[Register (".ctor", "(Lcom/prisatix/android/ragetap/detection/TapEventData;Lcom/prisatix/android/ragetap/detection/TapEventData;)V", "")]
		public unsafe TapData (global::Com.Prisatix.Android.Ragetap.Detection.TapEventData? tapDown, global::Com.Prisatix.Android.Ragetap.Detection.TapEventData? tapUp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached, construction stops here and no second TapData
			// is created in Java.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// tapDown and tapUp are passed by handle, in that order, and a null for either one
				// becomes a Java null reference.
				__args [0] = new JniArgumentValue ((tapDown == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tapDown).Handle);
				__args [1] = new JniArgumentValue ((tapUp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tapUp).Handle);
				// The descriptor takes two TapEventData arguments and returns void. GetType() lets
				// a managed subclass be created with its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/ragetap/detection/TapEventData;Lcom/prisatix/android/ragetap/detection/TapEventData;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/ragetap/detection/TapEventData;Lcom/prisatix/android/ragetap/detection/TapEventData;)V", this, __args);
			} finally {
				// Both event objects stay reachable until construction has finished, because only
				// their raw handles were copied into __args.
				global::System.GC.KeepAlive (tapDown);
				global::System.GC.KeepAlive (tapUp);
			}
		}

		static Delegate? cb_getTapDown;
		/// <summary>
		/// Builds the getTapDown callback delegate on first request and caches it in cb_getTapDown.
		/// </summary>
		static Delegate GetGetTapDownHandler ()
		{
			if (cb_getTapDown == null)
				cb_getTapDown = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTapDown);
			return cb_getTapDown;
		}

		static IntPtr n_GetTapDown (IntPtr jnienv, IntPtr native__this)
		{
			// Reads TapDown on the managed wrapper, which may be a subclass override, and returns
			// a new local reference that the Java caller then owns.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TapDown);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='TapData']/method[@name='getTapDown' and count(parameter)=0]"
		public virtual unsafe global::Com.Prisatix.Android.Ragetap.Detection.TapEventData? TapDown {
			// Register sits on the getter, not the property, because it is the getter that matches
			// the Java method getTapDown.
			[Register ("getTapDown", "()Lcom/prisatix/android/ragetap/detection/TapEventData;", "GetGetTapDownHandler")]
			get {
				const string __id = "getTapDown.()Lcom/prisatix/android/ragetap/detection/TapEventData;";
				// The returned local reference is passed with TransferLocalRef, so GetObject takes
				// it over. The caller does not release it.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapEventData> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getTapUp;
		static Delegate GetGetTapUpHandler ()
		{
			if (cb_getTapUp == null)
				cb_getTapUp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTapUp);
			return cb_getTapUp;
		}

		static IntPtr n_GetTapUp (IntPtr jnienv, IntPtr native__this)
		{
			// Works like n_GetTapDown, but reads TapUp.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TapUp);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='TapData']/method[@name='getTapUp' and count(parameter)=0]"
		public virtual unsafe global::Com.Prisatix.Android.Ragetap.Detection.TapEventData? TapUp {
			[Register ("getTapUp", "()Lcom/prisatix/android/ragetap/detection/TapEventData;", "GetGetTapUpHandler")]
			get {
				const string __id = "getTapUp.()Lcom/prisatix/android/ragetap/detection/TapEventData;";
				// Gets a new wrapper for the TapEventData returned by getTapUp, which takes over
				// the local reference from the call.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapEventData> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The JNI binding table for TapData. The constructor and both getters resolve their Java
		/// methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/detection/TapData", typeof (TapData));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Exposes the TapData table to the base class so shared Java.Lang.Object code finds
			// this type's members.
			get { return _members; }
		}
	}
}
